/*
 * Declares two command classes, each built by passing false to the IPECommandBase constructor.
 */
namespace EvnoTec.ZaldeLix.Windows.Data
{
	public class FieldDialogCommand : IPECommandBase
	{
		public FieldDialogCommand()
			: base(false)
		{
		}
	}
    public class FindReplaceCommand : IPECommandBase
    {
        public FindReplaceCommand()
            : base(false)
        {
        }
	}
}
