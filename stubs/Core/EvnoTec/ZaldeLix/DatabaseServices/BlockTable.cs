// Stand-in for the host's drawing database: the table of block definitions, model and paper space
// among them.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public sealed class BlockTable : SymbolTable
    {
        public BlockTable()
        {
        }

        internal override string DxfName
        {
            get { return "TABLE"; }
        }

        internal override void CheckRecordType(SymbolTableRecord record)
        {
            if (!(record is BlockTableRecord))
            {
                throw new Runtime.Exception(Runtime.ErrorStatus.WrongObjectType);
            }
        }
    }
}
