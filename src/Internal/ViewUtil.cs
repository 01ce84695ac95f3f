namespace EvnoTec.ZaldeLix.Internal {
  /// <summary>
  /// Utility methods provide access to view.
  /// </summary>
  public class ViewUtil
  {
  }

  /// <summary>
  /// Represent Visual Style Set object
  /// </summary>
  [EvnoTec.ZaldeLix.Runtime.Wrapper("ZcVisualStyleSet")]
  public class VisualStyleSet : EvnoTec.ZaldeLix.Runtime.RXObject
  {
    //ZcGsModel
    private unsafe ZcGsModel* m_pModel;

    // Constructor to wrap native unmanaged object
    internal VisualStyleSet(System.IntPtr unmanagedPointer, bool autoDelete)
      : base(unmanagedPointer, autoDelete)
    {
    }

    /// <summary>
    /// Reinterprets the wrapped handle as the native style set; the pointer is only valid while the
    /// base object still owns or references it.
    /// </summary>
    internal unsafe ZcVisualStyleSet* GetImpObj()
    {
      System.IntPtr pUnMgdPointer = UnmanagedObject;
      return (ZcVisualStyleSet*)(pUnMgdPointer.ToPointer());
    }
  }
}
