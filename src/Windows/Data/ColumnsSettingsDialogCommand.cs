/*
 * A command whose parameterless constructor passes false to the IPECommandBase constructor.
 */
namespace EvnoTec.ZaldeLix.Windows.Data
{
    public class ColumnsSettingsDialogCommand : IPECommandBase
    {
        public ColumnsSettingsDialogCommand()
            : base(false)
        {
        }
    }
}
