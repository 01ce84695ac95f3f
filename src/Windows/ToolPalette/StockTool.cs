using System;




using EvnoTec.ZaldeLix.DatabaseServices;

using EvnoTec.ZaldeLix.Runtime;



namespace EvnoTec.ZaldeLix.Windows.ToolPalette
{
  /// <summary>
  /// Encapsulates a stock tool. A stock tool instead of a tool can be
  /// stored in a catalog for placement on a palette later. Stock tools
  /// are used much like templates for making tools. Calling CreateTool()
  /// causes a new tool to be copied out of a stock tool.
  /// </summary>
  [Wrapper("ZcTcStockTool")]
  public sealed class StockTool : CatalogItem
  {
    #region Implementation details
    internal unsafe ZcTcStockTool* GetImpObj()
    {
      // The pointer is only as valid as the wrapped unmanaged object; callers must not hold it
      // past disposal of this wrapper.
      return (ZcTcStockTool*)UnmanagedObject.ToPointer();
    }

    /// <summary>
    /// Factory used by the interop layer; bAutoDelete decides whether this wrapper owns and frees
    /// the unmanaged stock tool.
    /// </summary>
    internal static StockTool Create(IntPtr unmanagedPointer, bool bAutoDelete)
    {
      return new StockTool(unmanagedPointer, bAutoDelete);
    }

    protected internal StockTool(IntPtr unmanagedObjPtr, bool autoDelete)
      : base(unmanagedObjPtr, autoDelete)
    {
    }
    #endregion

    /// <summary>
    /// Returns a copy of itself as a tool.
    /// </summary>
    /// <param name="setDefaults">If true then it will default a copy of any default values.</param>
    public unsafe Tool CreateTool(bool setDefaults)
    {
      // The unmanaged call takes an int flag, so the bool is passed as 1 or 0.
      IntPtr toolPtr = new IntPtr(MFCMIFC80.grl(GetImpObj(), setDefaults ? 1 : 0));
      // The returned tool is a new copy, so the wrapper is created owning it and frees it on
      // disposal.
      return Tool.Create(toolPtr, true);
    }

    /// <summary>
    /// Returns a copy of itself as a tool.
    /// </summary>
    public unsafe Tool CreateTool()
    {
      // Same as CreateTool(true): defaults are always copied.
      IntPtr toolPtr = new IntPtr(MFCMIFC80.grl(GetImpObj(), 1));
      return Tool.Create(toolPtr, true);
    }

    
    public unsafe string ModuleInstallArguments
    {
      get
      {
        // The native side writes a terminated string into this fixed 1024-entry stack buffer;
        // longer values cannot be returned here.
        sbyte* addr = stackalloc sbyte[1024];
        // CheckBoolean turns a false result into an exception, so the buffer is only read after a
        // successful call.
        Interop.CheckBoolean(MFCMIFC80.grk(GetImpObj(), addr, 1024));
        return new string(addr);
      }
    }

    /// <summary>
    /// Name on machine for module to install.
    /// </summary>
    public unsafe Uri ModuleInstallUrl
    {
      get
      {
        sbyte* addr = stackalloc sbyte[1024];
        Interop.CheckBoolean(MFCMIFC80.gri(GetImpObj(), addr, 1024));
        // Uri construction throws if the stored text is empty or not a valid URI.
        return new Uri(new string(addr));
      }
    }

    /// <summary>
    /// Gets the CAD module file name packaged in this tool
    /// </summary>    
    public unsafe string ModuleFileName
    {
      get
      {
        sbyte* addr = stackalloc sbyte[1024];
        Interop.CheckBoolean(MFCMIFC80.grg(GetImpObj(), addr, 1024));
        return new string(addr);
      }
    }
  }
}
