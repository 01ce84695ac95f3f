using System;




using EvnoTec.ZaldeLix.DatabaseServices;

using EvnoTec.ZaldeLix.Runtime;





namespace EvnoTec.ZaldeLix.Windows.ToolPalette
{
  /// <summary>
  /// Base class for catalogs and palettes. If you are storing tools outside
  /// of palettes then you want CatalogSet. This allows the use of custom catalogs
  /// that can be accessed from the linkbar tab on a palette.
  /// </summary>
  [Wrapper("ZcTcCatalogSet")]
  public class CatalogSet : DisposableWrapper
  {
    #region Implementation details
    internal unsafe ZcTcCatalogSet* GetImpObj()
    {
      return (ZcTcCatalogSet*)UnmanagedObject.ToPointer();
    }

    /// <summary>
    /// bAutoDelete is passed through, but DeleteUnmanagedObject does nothing for this type, so the
    /// unmanaged set is never freed from here.
    /// </summary>
    internal static CatalogSet Create(IntPtr unmanagedPointer, bool bAutoDelete)
    {
      return new CatalogSet(unmanagedPointer, bAutoDelete);
    }

    protected internal CatalogSet(IntPtr unmanagedObjPtr, bool autoDelete)
      : base(unmanagedObjPtr, autoDelete)
    {
    }

    /// <summary>
    /// Intentionally empty: catalog sets are not deleted by this wrapper whatever autoDelete says.
    /// </summary>
    protected override void DeleteUnmanagedObject()
    {
    }

    #endregion

    /// <summary>
    /// Load catalogs of the specified type into the system
    /// </summary>
    /// <param name="options">Package categories to load (stock, custom, etc.)</param>
    public unsafe void LoadCatalogs(LoadFlags options)
    {
      // The flags enum is passed as its raw unsigned value; the parameterless overload leaves the
      // choice of categories to the native default.
      Interop.CheckBoolean(MFCMIFC80.gpn(GetImpObj(), (uint)options));
    }

    /// <summary>
    /// Load all catalog categories into the system
    /// </summary>
    public unsafe void LoadCatalogs()
    {
      Interop.CheckBoolean(MFCMIFC80.gpn(GetImpObj()));
    }

    /// <summary>
    /// Save catalogs of the specified type
    /// </summary>
    public unsafe void SaveCatalogs(SaveFlags flags)
    {
      Interop.CheckBoolean(MFCMIFC80.gpo(GetImpObj(), (uint)flags));
    }

    /// <summary>
    /// Save all catalog categories
    /// </summary>
    public unsafe void SaveCatalogs()
    {
      Interop.CheckBoolean(MFCMIFC80.gpo(GetImpObj()));
    }

    /// <summary>
    /// Unload all catalog categories from the system
    /// </summary>
    public unsafe void UnloadCatalogs()
    {
      Interop.CheckBoolean(MFCMIFC80.gpp(GetImpObj()));
    }

    /// <summary>
    /// Directory that stores catalog information
    /// </summary>
    public unsafe string CatalogPath
    {
      get
      {
        // Paths longer than the 1024-entry buffer cannot be returned through this property.
        sbyte* addr = stackalloc sbyte[1024];
        Interop.CheckBoolean(MFCMIFC80.gpm(GetImpObj(), addr, 1024));
        return new string(addr);
      }
    }

    /// <summary>
    /// Iterate over the catalogs contained in a catalog set
    /// </summary>
    public unsafe CatalogItemCollection Catalogs
    {
      get
      {
        // A new collection is built on each access; it reads the live set rather than a snapshot.
        return new CatalogItemCollection(GetImpObj());
      }
    }

    /// <summary>
    /// The scheme wrapper is created without ownership, so disposing it leaves the set's scheme
    /// intact.
    /// </summary>
    public unsafe Scheme Scheme
    {
      get
      {
        IntPtr schemePtr = new IntPtr(MFCMIFC80.gpk(GetImpObj()));
        return Scheme.Create(schemePtr, false);
      }
    }
  }
}
