/*
 * Wraps a native image list that Image wrappers are added to, read from and replaced in. GetImage,
 * Delete, LoadImageW and SetImage test their index against Module1.gqq before calling the native
 * side; Module1.gqq is the same count that Count returns. Images are handed out with autoDelete
 * false.
 */
namespace EvnoTec.ZaldeLix.Windows.ToolPalette {
    using System;
    using EvnoTec.ZaldeLix.Runtime;

    [Wrapper("ZcTcImageList")]
    public sealed class ImageList : DisposableWrapper, IDisposable {

        internal unsafe ZcTcImageList* GetImpObj() {
            return (ZcTcImageList*) this.UnmanagedObject.ToPointer();
        }

        internal static ImageList Create(IntPtr unmanagedPointer, bool bAutoDelete) {
            return new ImageList(unmanagedPointer, bAutoDelete);
        }

        protected internal ImageList(IntPtr unmanagedObjPtr, bool autoDelete) : base(unmanagedObjPtr, autoDelete) {
        }

        protected sealed override void DeleteUnmanagedObject() {
        }

        /// <summary>
        /// The native result comes back as an int without going through Interop.CheckBoolean.
        /// useDarkTheme goes to the native side as 1 or 0.
        /// </summary>
        public unsafe int Add(Image image, bool useDarkTheme) {
            if (null == image) {
                throw new ArgumentNullException();
            }
            return (int)Module1.gqg(this.GetImpObj(), image.GetImpObj(), useDarkTheme ? 1 : 0);
        }

        public unsafe void Delete(int index) {
            // A negative index is caught first. The index is then cast to uint and compared as a
            // long with the native count. For example, with 4 images, index 3 passes and 4 throws.
            if ((index < 0) || (((uint) index) >= (long)Module1.gqq(this.GetImpObj()))) {
                throw new ArgumentOutOfRangeException();
            }
            Interop.CheckBoolean(Module1.gqp(this.GetImpObj(), index));
        }

        public unsafe void DeleteAllImages() {
            Interop.CheckBoolean(Module1.gqo(this.GetImpObj()));
        }

        public unsafe Image GetImage(int index, bool useDarkTheme) {
            if ((index < 0) || (((uint) index) >= (long)Module1.gqq(this.GetImpObj()))) {
                throw new ArgumentOutOfRangeException();
            }
            // Each call makes a new Image wrapper over the pointer the native list returns.
            return Image.Create(new IntPtr((void*)Module1.gqn(this.GetImpObj(), index, useDarkTheme ? 1 : 0)), false);
        }

        public unsafe void LoadImageW(int index, bool useDarkTheme) {
            if ((index < 0) || ((index < 0) || (((uint) index) >= (long)Module1.gqq(this.GetImpObj())))) {
                throw new ArgumentOutOfRangeException();
            }
            Interop.CheckBoolean(Module1.gqk(this.GetImpObj(), index, useDarkTheme ? 1 : 0));
        }

        public unsafe void SetImage(int index, Image image) {
            // The index is tested before the image, so a bad index together with a null image
            // throws ArgumentOutOfRangeException, not ArgumentNullException.
            if ((index < 0) || (((uint) index) >= ((long)Module1.gqq(this.GetImpObj())))) {
                throw new ArgumentOutOfRangeException();
            }
            if (null == image) {
                throw new ArgumentNullException();
            }
            // The trailing 0 is a fixed value; SetImage takes no theme argument of its own.
            Interop.CheckBoolean(Module1.gqj(this.GetImpObj(), index, image.GetImpObj(), 0));
        }

        public unsafe int UpdateImage(Image image, bool useDarkTheme) {
            // Unlike Add, a null image throws NullReferenceException from image.GetImpObj() rather
            // than ArgumentNullException.
            return (int)Module1.gqh(this.GetImpObj(), image.GetImpObj(), useDarkTheme ? 1 : 0);
        }

        public unsafe ImageOptionFlags ImageOptions {
            get {
                return (ImageOptionFlags)Module1.gqf(GetImpObj());
            }
            set {
                Interop.CheckBoolean(Module1.gqe(this.GetImpObj(), (ZcTc.ImageOption) value));
            }
        }

        public unsafe int Count {
            get {
                return (int)Module1.gqq(this.GetImpObj());
            }
        }
    }
}
