// Stand-in for the host's GraphicsInterface library: a 32-bit image (blue, green, red, alpha bytes
// per pixel) held in a native image object.
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.GraphicsInterface
{
    public sealed class ImageBGRA32 : DisposableWrapper
    {
        /// <summary>
        /// A new native image of the given size; pixels holds width * height * 4 bytes, row by row.
        /// </summary>
        public unsafe ImageBGRA32(int width, int height, byte[] pixels)
            : base((IntPtr)ZcGiImageBGRA32.Create(width, height, pixels), true)
        {
        }

        public unsafe int Width
        {
            get { return ZcGiImageBGRA32.Data((ZcGiImageBGRA32*)UnmanagedObject.ToPointer()).Width; }
        }

        public unsafe int Height
        {
            get { return ZcGiImageBGRA32.Data((ZcGiImageBGRA32*)UnmanagedObject.ToPointer()).Height; }
        }

        protected override unsafe void DeleteUnmanagedObject()
        {
            NativeHeap.Free(UnmanagedObject.ToPointer());
        }
    }
}
