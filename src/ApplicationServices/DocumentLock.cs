namespace EvnoTec.ZaldeLix.ApplicationServices
{
  using EvnoTec.ZaldeLix.Colors;
  using System;
  using EvnoTec.ZaldeLix.Geometry;
  using EvnoTec.ZaldeLix.Runtime;

  /// <summary>
  /// This object manages and controls the locking on it's containing document.
  /// It will automatically unlock the document when it's lifetime reaches zero.
  /// </summary>
  public sealed partial class DocumentLock : IDisposable
  {
    private Document mDocument;

    #region Constructor creates DocumentLock

    /// <summary>
    /// This constructor creates the document lock
    /// </summary>
    internal DocumentLock(Document doc)
    {
      // The document is kept so that Dispose can release the lock on it.
      this.mDocument = doc;
    }

    #endregion Constructor creates DocumentLock

    #region Method to free the managed resources

    /// <summary>
    /// This is the method that is called when deleting this object
    /// </summary>
    /// <param name="disposing">fromDispose</param>
    protected void Dispose(bool disposing)
    {
      // Only the disposing path unlocks; with disposing false nothing is released.
      if (disposing)
      {
        NativeApiUnlock();
      }
    }

    #endregion Method to free the managed resources

    #region Native unlock

    /// <summary>
    /// Gives back this lock; the document returns to the lock mode it had before.
    /// </summary>
    private unsafe void NativeApiUnlock()
    {
      Interop.Check(Module1.zcDocManagerPtr()->unlockDocument(this.mDocument.GetImpObj()));
    }

    #endregion Native unlock

    #region Dispose

    /// <summary>
    /// This decrements the document lock count, Unlocking the document
    /// if it hits zero.
    /// </summary>
    public void Dispose()
    {
      // Use in a using block so the document is released when the block ends, even when an
      // exception leaves it.
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion Dispose
  }
}
