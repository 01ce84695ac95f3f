/*
 * Declares a public class with only a public parameterless constructor.
 */
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.GraphicsInterface;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Colors;
using EvnoTec.ZaldeLix.Internal;
using System.Windows.Forms;

namespace EvnoTec.ZaldeLix.Internal
{
    public class ObjectContexts
    {
        public ObjectContexts()
        {

        }
    }
}
