/*
 * Reads the ribbon's strings and pictures from two kinds of resource library: a native library
 * reached through Module1, and a managed assembly read with a ResourceManager. Both kinds share
 * the ZwRibbonResource base and the IResource interface. SupportResourceUtil creates its libraries
 * lazily through ZwResourceCenter.Instance and keeps them in static fields. Its getters look up
 * the icon library first; GetBitmap falls back to the control library when that library is already
 * loaded. Results that are still System.Drawing bitmaps are copied into WPF bitmaps through a GDI
 * handle. The native class caches one decoder per ID until DestroyRes frees the library.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;          //Marshal
using System.Reflection;                       //Assembly
using System.Resources;                        //ResourceManager
using System.Globalization;                    //CultureInfo
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Media.Imaging;
using ImgCodec = System.Drawing.Imaging.ImageCodecInfo;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Colors;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// Stores the path it was given and leaves the loading to each subclass. A null or empty path
    /// leaves both the full path and the file name empty.
    /// </summary>
    public abstract class ZwRibbonResource : IResource //获取资源的抽象基类
    {
        protected string mResourceFile = string.Empty;
        protected string mResourceFullFile = string.Empty;
        public ZwRibbonResource(string resFile)
        {
            if (!string.IsNullOrEmpty(resFile))
            {
                mResourceFullFile = resFile;
                //获得资源文件名称
                mResourceFile = System.IO.Path.GetFileName(resFile);
            }
        }

        /// <summary>
        /// Subclasses return pictures as object, so a caller may get a WPF frame, a BitmapImage or
        /// a System.Drawing.Bitmap, depending on the library.
        /// </summary>
        public abstract string getResourceString(string sID);
        public abstract object getResourceIcon(string sID, System.Drawing.Size sSize);
        public abstract object getResourceBitmap(string sID, System.Drawing.Size sSize);

        public virtual string ResourceFile
        {
            get { return mResourceFile; }
        }

        public virtual string ResourceFullFile
        {
            get { return mResourceFullFile; }
        }
    }
    /////////////////////////////////////////////////////////////////////
    public partial class ZwResourceCPP : ZwRibbonResource, IDisposable  //CPP 资源类
    {
        #region ////Attribute
        /// <summary>
        /// Zero means that no library is loaded, either because loading failed or because
        /// DestroyRes has run. Every read checks this first.
        /// </summary>
        protected IntPtr mhLib;          //DLL指针句柄
        // The decoded pictures sit in their own class, so that this class loads where
        // PresentationCore is absent (Mono).
        private sealed class ImageResDict { internal readonly Dictionary<string, System.Windows.Media.Imaging.BitmapDecoder> Items = new Dictionary<string, System.Windows.Media.Imaging.BitmapDecoder>(); }
        private ImageResDict mImageResDict;
        #endregion

        #region //方法
        #region ////Destruct Method
        private void ReleaseResources()
        {
            DestroyRes();
        }
        #endregion

        /// <summary>
        /// 获取Icon类型资源
        /// </summary>
        /// <param name="sID"></param>
        /// <param name="sSize"></param>
        /// <returns></returns>
        public override object getResourceIcon(string sID, System.Drawing.Size sSize)
        {
            object sReturnObject = null;
            try
            {
                // Any exception is passed to RibbonUpdataEngine.NetExceptionProcess and the caller
                // gets null, so a failed lookup and a missing picture look the same.
                sReturnObject = GetIconFromCppResDll(sID, sSize);
            }
            catch (System.Exception ex)
            {
                RibbonUpdataEngine.NetExceptionProcess(ex);
            }
            return sReturnObject;
        }
        /// <summary>
        /// 获取Bitmap类型资源
        /// </summary>
        /// <param name="sID"></param>
        /// <param name="sSize"></param>
        /// <returns></returns>
        public override object getResourceBitmap(string sID, System.Drawing.Size sSize)
        {
            object sReturnObject = null;
            try
            {
                // Bitmaps and icons come from the same store here, so this returns exactly what
                // getResourceIcon would return for the same ID and size.
                sReturnObject = GetIconFromCppResDll(sID, sSize);
            }
            catch (System.Exception ex)
            {
                RibbonUpdataEngine.NetExceptionProcess(ex);
            }
            return sReturnObject;
        }
        /// <summary>
        /// Loads the native resource library of the file; its strings and pictures are read from it
        /// until DestroyRes frees it.
        /// </summary>
        public unsafe ZwResourceCPP(string resFile)
            : base(resFile)
        {
            // The handle is not checked here. A zero handle makes every later read return "" or
            // null instead of throwing.
            mhLib = Module1.zcLoadResourceLibrary(resFile);
        }

        /// <summary>
        /// The string of the ID; "" when the library has none.
        /// </summary>
        public override unsafe string getResourceString(string sID)
        {
            if (mhLib == IntPtr.Zero || string.IsNullOrEmpty(sID))
            {
                return string.Empty;
            }
            // A null string from the native call is turned into "", so callers never have to
            // handle null.
            return Module1.zcLoadResourceString(mhLib, sID) ?? string.Empty;
        }

        /// <summary>
        /// Frees the native library; later reads give nothing.
        /// </summary>
        protected unsafe void DestroyRes()
        {
            if (mhLib != IntPtr.Zero)
            {
                Module1.zcFreeResourceLibrary(mhLib);
                // The handle is cleared right after freeing, so calling this twice, or disposing
                // after an explicit DestroyRes, does not free the library again.
                mhLib = IntPtr.Zero;
            }
            // Dropping the cache releases the decoded pictures. Because mhLib is now zero, later
            // picture requests return before a new cache could be made.
            mImageResDict = null;
        }

        /// <summary>
        /// The picture of the ID (a WPF frame): the frame as wide as requested, else the first;
        /// null when the library has none. Each picture is decoded once.
        /// </summary>
        protected unsafe object GetIconFromCppResDll(string sID, System.Drawing.Size sSize)
        {
            if (mhLib == IntPtr.Zero || string.IsNullOrEmpty(sID))
            {
                return null;
            }
            System.Windows.Media.Imaging.BitmapDecoder decoder;
            // The cache is created only on the first picture request, so string-only use never
            // touches the WPF decoder types.
            if (mImageResDict == null)
            {
                mImageResDict = new ImageResDict();
            }
            // Only successful decodes are cached. An ID whose data is null is asked of the native
            // library again on every call.
            if (!mImageResDict.Items.TryGetValue(sID, out decoder))
            {
                byte[] data = Module1.zcLoadResourceData(mhLib, sID);
                if (data == null)
                {
                    return null;
                }
                // With OnLoad the decoder reads the whole stream when it is created, so the
                // MemoryStream can be left to the garbage collector.
                decoder = System.Windows.Media.Imaging.BitmapDecoder.Create(new System.IO.MemoryStream(data), BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
                mImageResDict.Items.Add(sID, decoder);
            }
            // Only the width is compared, in pixels. With frames 16, 32 and 48 wide, a request for
            // 32x32 gives the 32 frame, while a request for 24x24 finds no match and gets the
            // first frame.
            foreach (BitmapFrame frame in decoder.Frames)
            {
                if (frame.PixelWidth == sSize.Width)
                    return frame;
            }
            return decoder.Frames[0];
        }

        #region ////IDisposable Members
        /// <summary>
        /// Only an explicit Dispose frees the library; a call with disposing false does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                DestroyRes();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        #endregion
    }
    /// <summary>
    /// Reads strings and pictures from a managed assembly's embedded .resources, in the culture of
    /// the language chosen in ZwResourceCenter.
    /// </summary>
    public class ZwResourceNet : ZwRibbonResource   //.Net 资源类
    {
        #region //属性
        protected string mResAssemblyName;
        protected string mResNamespace;
        protected CultureInfo mCultureInfo;      //资源语言环境
        protected Assembly mResAssembly;         //Assembly, 包含资源的程序集
        protected ResourceManager mResMgr;       //资源管理器
        #endregion
        #region //方法
        public ZwResourceNet(string sFileName, string sNamespace)
            : base(sFileName)
        {
            // The fields are reset before loadResource runs, so a failed load leaves mResMgr null
            // and the getters fall back to "string missing" or null.
            mResAssemblyName = string.Empty;
            mResNamespace = string.Empty;
            mCultureInfo = null;
            mResAssembly = null;
            mResMgr = null;
            //获取Resources资源文件
            loadResource(ResourceFullFile, sNamespace);
        }
        /// <summary>
        /// 装载资源程序集及资源管理器
        /// </summary>
        /// <param name="resAssemblyFile">包含资源的程序集文件的完全限定名</param>
        /// <param name="resNamespace">资源文件(.resx)的名称</param>
        /// <returns></returns>
        public bool loadResource(string resAssemblyFile, string resNamespace)
        {
            // The return value tells whether the assembly and the ResourceManager were both set
            // up. The constructor ignores it.
            if (string.IsNullOrEmpty(resAssemblyFile)) return false;            //资源DLL不存在

            //资源文件的culture信息
            try
            {
                // The culture follows the language chosen in ZwResourceCenter. An unknown name
                // falls back to en-US and loading continues.
                mCultureInfo = new CultureInfo(ZwResourceCenter.Instance.LanguageName);
            }
            catch (ArgumentException)
            {
                mCultureInfo = new CultureInfo("en-US");
            }
            catch (System.Exception ex)
            {
                // On any other error the culture keeps its previous value, which is null on first
                // load; ResourceManager then uses the current UI culture.
                RibbonUpdataEngine.NetExceptionProcess(ex);
            }


            //装载Assembly
            //LoadFrom方法要求指定文件的绝对路径,并且依赖的程序集都保存在exe所在的目录或GAC里;
            //LoadFile方法则提供非限制性地加载DLL文件.对于依赖关系实际上不受任何限制.必须注意的是LoadFile方法如果加载
            //一个先前加载过的DLL时,返回的并不一定是前一次生成的对象,需要注意.
            //推荐使用LoadFile方法,因为没有限制性
            try
            {
                // A failure here returns false before mResMgr is set, so this object answers every
                // lookup as missing.
                mResAssembly = Assembly.LoadFile(resAssemblyFile);
            }
            catch (System.Exception ex)
            {
                RibbonUpdataEngine.NetExceptionProcess(ex);
                return false;
            }

            //装载Resource
            string resBaseName = System.IO.Path.GetFileName(resAssemblyFile);
            // Example: for Foo.Res.dll and namespace ZwRibbonCtrlRes, the extension is cut at the
            // last dot, giving Foo.Res, and the base name becomes
            // Foo.Res.Properties.ZwRibbonCtrlRes.
            resBaseName = resBaseName.Remove(resBaseName.LastIndexOf('.'));	//去除扩展名
            resBaseName = resBaseName + ".Properties." + resNamespace;			//创建RC文件名称

            try
            {
                // The constructor only records the base name and the assembly; whether the
                // .resources actually exist only shows when a lookup is made.
                mResMgr = new ResourceManager(resBaseName, mResAssembly);
            }
            catch (System.Exception ex)
            {
                RibbonUpdataEngine.NetExceptionProcess(ex);
                return false;
            }

            return true;
        }
        /// <summary>
        /// loadString - 获取字符串资源
        /// </summary>
        /// <param name="resName">资源名称</param>
        /// <returns></returns>
        public override string getResourceString(string resName)
        {
            // The fallback text is returned for both an unloaded manager and an empty name, while
            // an unknown name gets whatever GetString returns for it.
            if (null != mResMgr && !string.IsNullOrEmpty(resName))
            {
                return mResMgr.GetString(resName, mCultureInfo);
            }
            else
            {
                return "string missing";
            }
        }
        /// <summary>
        /// loadBmp - 获取Bitmap类型资源
        /// </summary>
        /// <param name="bmpName">资源名称</param>
        /// <returns></returns>
        public Bitmap getResourceBmp(string bmpName)
        {
            // Unlike getResourceBitmap, this has no null checks and casts directly, so the stored
            // object must be a Bitmap.
            return (Bitmap)mResMgr.GetObject(bmpName, mCultureInfo);
        }

        public override object getResourceBitmap(string bmpName, System.Drawing.Size bmpSize)
        {
            if (string.IsNullOrEmpty(bmpName))
                return null;
            object bmpObj = getResourceObject(bmpName);
            if (bmpObj == null)
                return null;
            // An exact type check is used, so a Bitmap or an Icon is returned or converted, a
            // BitmapImage is passed through, and any other type, including subclasses, gives null.
            Type type = bmpObj.GetType();
            if (type == typeof(Bitmap))
                return bmpObj;
            else if (type != typeof(Icon) && type != typeof(BitmapImage))
                return null;

            // The stream is rewound after Save so the decoder reads it from the start.
            System.IO.Stream stream = new System.IO.MemoryStream();
            // Only an Icon reaches the decoder below. It is saved in .ico form so that
            // IconBitmapDecoder can split it into its sizes.
            if (type == typeof(Icon))
                ((Icon)bmpObj).Save(stream);
            else if (type == typeof(BitmapImage))
                return bmpObj;
            stream.Position = 0;

            using (IEnumerator<BitmapFrame> tor =
                new IconBitmapDecoder(stream
                    , BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default).Frames.GetEnumerator())
            {
                while (tor.MoveNext())
                {
                    BitmapFrame frame = tor.Current;
                    // This compares the frame's Width in device-independent units with the
                    // requested pixel width. At 96 DPI, a 32x32 request picks the 32 frame; with
                    // no match the result is null, not the first frame as in the native class.
                    if (bmpSize.Width == frame.Width)
                        return frame;
                }
            }

            return null;
        }

        public override object getResourceIcon(string icoName, System.Drawing.Size icoSize)
        {
            if (string.IsNullOrEmpty(icoName))
                return null;
            object icoObj = getResourceObject(icoName);
            if (icoObj == null)
                return null;
            Type type = icoObj.GetType();
            // A Bitmap gives null here, unlike getResourceBitmap; only an Icon or a BitmapImage
            // can serve as an icon.
            if (type != typeof(Icon) && type != typeof(BitmapImage))
                return null;

            System.IO.Stream stream = new System.IO.MemoryStream();
            if (type == typeof(Icon))
                ((Icon)icoObj).Save(stream);
            else if (type == typeof(BitmapImage))
                return icoObj;
            stream.Position = 0;

            using (IEnumerator<BitmapFrame> tor =
                new IconBitmapDecoder(stream
                    , BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default).Frames.GetEnumerator())
            {
                while (tor.MoveNext())
                {
                    BitmapFrame frame = tor.Current;
                    if (icoSize.Width == frame.Width)
                        return frame;
                }
            }
            return null;
        }
        /// <summary>
        /// This overload takes no size and returns the stored Icon itself. It needs a loaded
        /// manager and an object that really is an Icon.
        /// </summary>
        public Icon getResourceIcon(string icoName)
        {
            return (Icon)mResMgr.GetObject(icoName, mCultureInfo);
        }
        //内部方法
        object getResourceObject(string resName)
        {
            // The shared lookup for the sized getters: null when the manager is not loaded,
            // otherwise whatever GetObject gives for the culture.
            if (mResMgr != null)
            {
                return mResMgr.GetObject(resName, mCultureInfo);
            }

            return null;
        }
        #endregion
    }

    public partial class SupportResourceUtil
    {
        /// <summary>
        /// Chooses which getter GetImageSource calls. RT_String matches no branch there and always
        /// gives null.
        /// </summary>
        public enum EnumResourceType
        {
            RT_String,
            RT_Image,
            RT_Icon
        }

        //帮助函数
        public static string GetString(string sResId)
        {
            if (ResRibbonCtrlResDll != null && !string.IsNullOrEmpty(sResId))
            {
                // Reading the property creates the control library on first use, so the first
                // string request triggers loading.
                return ResRibbonCtrlResDll.getResourceString(sResId);
            }
            else
            {
                return "";
            }
        }
        public static object GetIcon(string sID, System.Drawing.Size sSize) //加载Icon类型资源
        {
            if (ResRibbonIconDll != null && !string.IsNullOrEmpty(sID))
            {
                // Icons come only from the icon library; unlike GetBitmap, there is no fallback.
                return ResRibbonIconDll.getResourceIcon(sID, sSize);
            }
            else
            {
                return null;
            }
        }
        public static object GetBitmap(string sID, System.Drawing.Size sSize)   //加载Bitmap类型资源
        {
            if (ResRibbonIconDll != null && !string.IsNullOrEmpty(sID))
            {
                object obj = ResRibbonIconDll.getResourceBitmap(sID, sSize);
                // Checking the field rather than the property means the fallback runs only if the
                // control library has already been created, for example by an earlier GetString;
                // this check never triggers loading.
                if (obj == null && mResRibbonCtrlResDll != null)
                {
                    obj = ResRibbonCtrlResDll.getResourceBitmap(sID, sSize);
                }

                return obj;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Always asks for the 32x32 image. A WPF image (a native library's frame) is returned as
        /// it is; a System.Drawing.Bitmap is converted.
        /// </summary>
        public static System.Windows.Media.ImageSource GetPngImgSource(string sID)
        {
            if (string.IsNullOrEmpty(sID))
            {
                return null;
            }

            System.Drawing.Bitmap tmpBmp;
            // The size is fixed: a native library returns the frame 32 pixels wide, or its first
            // frame, and a managed library returns a Bitmap, or the 32-wide icon frame, or null.
            System.Drawing.Size size = new System.Drawing.Size(32, 32);
            object image = GetBitmap(sID, size);
            // WPF results, meaning native frames, BitmapImages and icon frames, are returned as
            // they are; only a System.Drawing.Bitmap goes through the GDI copy.
            if (image is System.Windows.Media.ImageSource)
                return (System.Windows.Media.ImageSource)image;
            tmpBmp = (Bitmap)image;
            if (tmpBmp == null)
                return null;
            return BitmapToImageSource(tmpBmp);
        }

        /// <summary>
        /// A WPF copy of a System.Drawing.Bitmap; null when no GDI bitmap could be made of it.
        /// </summary>
        private static System.Windows.Media.ImageSource BitmapToImageSource(System.Drawing.Bitmap tmpBmp)
        {
            IntPtr hBitmap;
            // GetHbitmap makes a new GDI bitmap that the caller owns; that handle must be released
            // once WPF has copied the pixels.
            hBitmap = tmpBmp.GetHbitmap();
            if (hBitmap == null || (IntPtr)hBitmap == IntPtr.Zero)
            {
                return null;
            }

            System.Windows.Int32Rect emptyRect = System.Windows.Int32Rect.Empty;
            System.Windows.Media.Imaging.BitmapSource bmpSrc = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, emptyRect, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            // Once CreateBitmapSourceFromHBitmap has made its copy, the handle is given to
            // Module1.DeleteObject, so the returned source no longer depends on it.
            Module1.DeleteObject(hBitmap);
            return bmpSrc;
        }

        public static System.Windows.Media.ImageSource GetImageSource(string sID, EnumResourceType eResType, int nSize)
        {
            if (ResRibbonIconDll == null)
                return null;
            // Zero and negative sizes are refused here. For example, 48 becomes a 48x48 request to
            // the Size overload.
            if (nSize <= 0)
                return null;

            System.Drawing.Size sSize = new System.Drawing.Size(nSize, nSize);
            return GetImageSource(sID, eResType, sSize);
        }
        public static System.Windows.Media.ImageSource GetImageSource(string sID, EnumResourceType eResType, System.Drawing.Size sSize)
        {
            if (ResRibbonIconDll == null)
                return null;

            object obj = null;
            // RT_String leaves obj null, so this method only ever returns pictures.
            if (eResType == EnumResourceType.RT_Icon)
            {
                obj = GetIcon(sID, sSize);
            }
            else if (eResType == EnumResourceType.RT_Image)
            {
                obj = GetBitmap(sID, sSize);
            }

            if (obj == null)
            {
                return null;
            }
            // A System.Drawing.Bitmap, as the .NET resource class can return, is copied into a
            // WPF bitmap; other results are cast directly.
            Bitmap drawBmp = obj as Bitmap;
            if (drawBmp != null)
            {
                return BitmapToImageSource(drawBmp);
            }
            return (System.Windows.Media.ImageSource)obj;
        }

        #region
        /// <summary>
        /// These hold libraries once they are loaded. The getters read the properties, which fill
        /// the first two on first use and then keep them for the life of the process.
        /// </summary>
        protected static IResource mResRibbonCtrlResDll = null;
        protected static IResource mResRibbonIconDll = null;
        protected static IResource mResRibbonIconDllDark = null;
        protected static IResource mResRibbonIconDllLight = null;
        #endregion
    
        /// <summary>
        /// The library of the ribbon's strings (ID_RB...): the managed resources this assembly
        /// carries (its Properties.ZwRibbonCtrlRes), loaded on first use.
        /// </summary>
        public static IResource ResRibbonCtrlResDll
        {
            get
            {
                // If creation returns null, the field stays null and creation is tried again on
                // the next read.
                if (mResRibbonCtrlResDll == null)
                    mResRibbonCtrlResDll = ZwResourceCenter.Instance.CreateResourceLibrary(typeof(SupportResourceUtil).Assembly.Location, true, "ZwRibbonCtrlRes");
                return mResRibbonCtrlResDll;
            }
        }

        /// <summary>
        /// The library of the ribbon's icons and pictures, a native library of the resource
        /// folder, loaded on first use.
        /// </summary>
        public static IResource ResRibbonIconDll
        {
            get
            {
                // The helpers check this property for null before each lookup, so when creation
                // fails they return null or "".
                if (mResRibbonIconDll == null)
                    mResRibbonIconDll = ZwResourceCenter.Instance.CreateResourceLibrary("ZwRibbonIcon.resx", false, "");
                return mResRibbonIconDll;
            }
        }
}
}
