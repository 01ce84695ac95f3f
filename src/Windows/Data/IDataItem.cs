/*
 * Declares interfaces that open a data item in a transaction, commit it, and map a NewDataItem to
 * and from native pointers.
 */
using EvnoTec.ZaldeLix.DatabaseServices;
namespace EvnoTec.ZaldeLix.Windows.Data
{
    public interface IDataItem
    {
        IDataItemTransaction StartTransaction(OpenMode mode);
    }
    public interface IDataItemTransaction
    {
        object Item { get; }
        void Commit();
    }
    public interface IDataItemCache
    {
        unsafe NewDataItem GetItem(ZcDiDynamicObject* item);
        unsafe ZcDiDynamicObject* GetItem(NewDataItem dataitem);
    }
}
