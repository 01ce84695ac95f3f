using System.Runtime.CompilerServices;

using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    /// Values follow declaration order, from the largest icon size down to list.
    /// </summary>
    public enum BlockViewMode
    {
        kExtraLargeIcon, //cad view as big icons
        kLargeIcon, //cad view as big icons
        kMediumIcon, //cad view as med icons
        kSmallIcon, //cad view as small icons
        kDetails,
        kList //cad view as list
    }
}
