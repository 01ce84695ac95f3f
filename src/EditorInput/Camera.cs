/*
 * Managed entity type for a native camera object: the constructor passes the pointer and its
 * ownership flag to Entity, and GetImpObj casts the stored handle back to the native camera type.
 */
using System;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.EditorInput
{
    [Wrapper("ZcDbCamera")]
    [System.ComponentModel.TypeDescriptionProvider(typeof(EvnoTec.ZaldeLix.ComponentModel.TypeDescriptionProvider<Camera>))]
    public class Camera : Entity
    {
        internal Camera(IntPtr unmanagedPoint,bool autoDelete)
            : base(unmanagedPoint, autoDelete)
        { }

        internal unsafe ZcDbCamera* GetImpObj()
        {
            var p = UnmanagedObject;
            return (ZcDbCamera*)p.ToPointer();
        }
    }
}
