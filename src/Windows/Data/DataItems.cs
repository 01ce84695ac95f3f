/*
 * Declares a current-change delegate and a DataItem factory delegate that takes a subentity path
 * and a wrapper.
 */
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    public delegate void CurrentChangeEventHandler(object sender, NewDataItem e);

    public delegate DataItem DataItemFactoryMethod(FullSubentityPath objId, object wrapper);
}
