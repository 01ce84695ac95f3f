/*
 * Wraps a native tool palette image and adds a plain ImageInfo holder with no native side. Image
 * members pass the native pointer to Module1 functions and hand the status to
 * Interop.CheckBoolean. Draw borrows a device context from a System.Drawing.Graphics for its
 * native call and gives it back afterwards.
 */
namespace EvnoTec.ZaldeLix.Windows.ToolPalette {

    using System;
    using System.Runtime.InteropServices;
    using EvnoTec.ZaldeLix.Runtime;

    [Wrapper("ZcTcImage")]
    public sealed class Image : DisposableWrapper, IDisposable {

        internal unsafe ZcTcImage* GetImpObj() {
            return (ZcTcImage*) this.UnmanagedObject.ToPointer();
        }

        internal static Image Create(IntPtr unmanagedPointer, bool bAutoDelete) {
            return new Image(unmanagedPointer, bAutoDelete);
        }

        protected internal Image(IntPtr unmanagedObjPtr, bool autoDelete) : base(unmanagedObjPtr, autoDelete) {
        }

        protected sealed override void DeleteUnmanagedObject() {
        }

        public unsafe void ConvertTo(ImageType convertToType, bool transparent) {
            // ImageType is cast to ZcTc.ImageType by numeric value, as SaveType and Type also do,
            // so the two enums must keep matching numbers.
            Interop.CheckBoolean(Module1.gqb(this.GetImpObj(), (ZcTc.ImageType) convertToType, transparent ? 1 : 0));
        }

        public unsafe void Draw(System.Drawing.Graphics graphics, System.Drawing.Rectangle rectangle, DrawImageOption drawOption, bool transparent) {
            if (null == graphics) {
                throw new ArgumentNullException();
            }
            // While the HDC is held, the Graphics object cannot be used for its own drawing. The
            // finally block returns the HDC even when the native call or Interop.CheckBoolean
            // throws.
            IntPtr hdc = graphics.GetHdc();
            try {
	            // The rectangle is passed as Left, Bottom, Width and Height in that order,
	            // followed by drawOption as a uint and transparent as 1 or 0.
	            Interop.CheckBoolean(Module1.gqa(this.GetImpObj(), (HDC__*) hdc.ToPointer(), rectangle.Left, rectangle.Bottom, rectangle.Width, rectangle.Height, (uint)drawOption, transparent ? 1 : 0));
            } finally {
                graphics.ReleaseHdc(hdc);
            }
        }

        public unsafe void Load(IntPtr bitmap) {
            // The IntPtr is reinterpreted as an HBITMAP without any test, so IntPtr.Zero reaches
            // the native side as a null handle.
            Interop.CheckBoolean(Module1.gpx(this.GetImpObj(), (HBITMAP__*) bitmap.ToPointer()));
        }

        public unsafe bool IsLoaded {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                return Module1.gpv(this.GetImpObj()) != 0;
            }
        }

        public unsafe ImageType SaveType {
            get {
                return (ImageType)Module1.gpu(this.GetImpObj());
            }
            set {
                Interop.CheckBoolean(Module1.gpt(this.GetImpObj(), (ZcTc.ImageType) value));
            }
        }

        public unsafe ImageType Type {
            get {
                return (ImageType)Module1.gps(GetImpObj());
            }
        }
    }

    public sealed class ImageInfo {

        internal System.Drawing.Size m_size;
        internal string m_resourceName;
        internal string m_resourceFile;

        public ImageInfo(System.Drawing.Size size, string resourceName, string resourceFile) {
            this.m_size = size;
            this.m_resourceName = resourceName;
            this.m_resourceFile = resourceFile;
        }

        public ImageInfo() {
            this.m_resourceFile = null;
            this.m_resourceName = null;
            // The parameterless constructor leaves both resource strings null and sets the size to
            // 0 by 0.
            this.m_size = new System.Drawing.Size(0, 0);
        }

        public string ResourceFile {
            get {
                return this.m_resourceFile;
            }
            set {
                this.m_resourceFile = value;
            }
        }

        public string ResourceName {
            get {
                return this.m_resourceName;
            }
            set {
                this.m_resourceName = value;
            }
        }

        public System.Drawing.Size Size {
            get {
                return this.m_size;
            }
            set {
                this.m_size = value;
            }
        }
    }
}
