/*
 * Passes calls straight to host functions that add, query and remove a supplemental image shown
 * with the cursor, and that set its offset; the image methods hand over the native pointer held by
 * the ImageBGRA32 wrapper.
 */
using EvnoTec.ZaldeLix.GraphicsInterface;

namespace EvnoTec.ZaldeLix.EditorInput
{
    public class CursorBadgeUtilities
    {
        /// <summary>
        /// Holds no state, so any instance behaves the same as any other.
        /// </summary>
        public CursorBadgeUtilities() { }

        unsafe public bool AddSupplementalCursorImage(EvnoTec.ZaldeLix.GraphicsInterface.ImageBGRA32 cursorImage, int priority)
        {
            var p = cursorImage.UnmanagedObject;

            return Module1.zcedAddSupplementalCursorImage((ZcGiImageBGRA32*)p.ToPointer(), priority);
        }

        public bool HasSupplementalCursorImage()
        {
            return Module1.zcedHasSupplementalCursorImage();
        }

        unsafe public bool RemoveSupplementalCursorImage(EvnoTec.ZaldeLix.GraphicsInterface.ImageBGRA32 cursorImage)
        {
            var p = cursorImage.UnmanagedObject;

            return Module1.zcedRemoveSupplementalCursorImage((ZcGiImageBGRA32*)p.ToPointer());
        }
        public void SetSupplementalCursorOffset(int x, int y)
        {
            Module1.zcedSetSupplementalCursorOffset(x, y);
        }
    }
}
