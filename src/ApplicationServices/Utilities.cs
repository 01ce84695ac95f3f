/*
 * An empty sealed type with only a public parameterless constructor.
 */
using System.CodeDom;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public sealed class Utilities
    {
        public Utilities() { }
    }
}
