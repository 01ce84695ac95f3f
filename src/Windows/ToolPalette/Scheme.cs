/*
 * Wraps a native scheme that loads, saves and unloads its catalogs and hands out their catalog
 * sets. Load, save and unload each come in two forms: one casts the flags to uint for the native
 * call, and the other calls a Module1 overload that takes only the pointer.
 */
namespace EvnoTec.ZaldeLix.Windows.ToolPalette {
    using System;
    using EvnoTec.ZaldeLix.Runtime;

    [Wrapper("ZcTcScheme")]
    public sealed class Scheme : DisposableWrapper, IDisposable {

        internal unsafe ZcTcScheme* GetImpObj() {
            return (ZcTcScheme*)this.UnmanagedObject.ToPointer();
        }

        internal static Scheme Create(IntPtr unmanagedPointer, bool bAutoDelete) {
            return new Scheme(unmanagedPointer, bAutoDelete);
        }

        protected internal Scheme(IntPtr unmanagedObjPtr, bool autoDelete) :
            base(unmanagedObjPtr, autoDelete) {
        }

        protected sealed override void DeleteUnmanagedObject() {
        }

        public unsafe CatalogSet GetCatalogSet(CatalogTypeFlags flags) {
            // Each call makes a new CatalogSet wrapper with autoDelete false over the pointer the
            // native scheme returns for the given flags.
            return CatalogSet.Create(new IntPtr((void*)Module1.gqw(this.GetImpObj(), (uint)flags)), false);
        }

        public unsafe void LoadCatalogs(CatalogTypeFlags flags, LoadFlags loadFlags) {
            Interop.CheckBoolean(Module1.gqt(this.GetImpObj(), (uint)flags, (uint)loadFlags));
        }

        public unsafe void LoadCatalogs() {
            Interop.CheckBoolean(Module1.gqt(this.GetImpObj()));
        }

        public unsafe void SaveCatalogs(CatalogTypeFlags flags, SaveFlags saveFlags) {
            // The catalog type flags and the save flags each go to the native side as a uint, in
            // that order.
            Interop.CheckBoolean(Module1.gqu(this.GetImpObj(), (uint)flags, (uint)saveFlags));
        }

        public unsafe void SaveCatalogs() {
            Interop.CheckBoolean(Module1.gqu(this.GetImpObj()));
        }

        public unsafe void UnloadCatalogs(CatalogTypeFlags flags) {
            Interop.CheckBoolean(Module1.gqv(this.GetImpObj(), (uint)flags));
        }

        public unsafe void UnloadCatalogs() {
            Interop.CheckBoolean(Module1.gqv(this.GetImpObj()));
        }

        public unsafe string Name {
            get {
                sbyte* buffer = stackalloc sbyte[1024];
                // Uses the same 1024-byte stack buffer as the catalog item strings, read back up
                // to the first zero byte.
                Interop.CheckBoolean(Module1.gqs(this.GetImpObj(), buffer, 1024));
                return new string(buffer);
            }
        }
    }

    internal class XmlUtil {
    }
}
