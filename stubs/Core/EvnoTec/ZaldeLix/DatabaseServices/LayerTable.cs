// Stand-in for the host's drawing database: the table of layers; layer "0" is always there.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public sealed class LayerTable : SymbolTable
    {
        public LayerTable()
        {
        }

        internal override string DxfName
        {
            get { return "TABLE"; }
        }

        internal override void CheckRecordType(SymbolTableRecord record)
        {
            if (!(record is LayerTableRecord))
            {
                throw new Runtime.Exception(Runtime.ErrorStatus.WrongObjectType);
            }
        }
    }
}
