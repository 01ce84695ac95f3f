/*
 * Declares ColorCollection as a DataItemCollection adding no members, Item as default.
 */
using System.Reflection;
using EvnoTec.ZaldeLix.Colors;


namespace EvnoTec.ZaldeLix.Windows.Data
{
    [DefaultMember("Item")]
    public class ColorCollection : DataItemCollection
    {
    }
}
