/*
 * Drag sampler that receives the current point and may rewrite the transform through ref,
 * reporting a SamplerStatus.
 */
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.EditorInput
{
    public delegate SamplerStatus DragCallback(Point3d current, [In] [Out] ref Matrix3d xform);
}
