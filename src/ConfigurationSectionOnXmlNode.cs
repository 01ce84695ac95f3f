using Microsoft.Win32;
using System;

using EvnoTec.ZaldeLix.ApplicationServices;

partial class ConfigurationSectionOnXmlNode : IConfigurationSection
{
    private void OnFinalize()
    {
        Close();
    }

    private void OnDispose()
    {
        Close();
    }

    private bool m_readOnly;

    unsafe private IXMLDOMNode* m_pNode;

    /// <summary>
    /// Call this before any change so that read-only sections reject writes with
    /// InvalidOperationException.
    /// </summary>
    private void throwIfReadOnly()
    {
        if (m_readOnly)
            throw new System.InvalidOperationException("The object is read-only.");
    }

    virtual public bool IsReadOnly
    {
        get
        {
            return m_readOnly;
        }
    }
    #region IDispose implementations

    /// <summary>
    /// Lets Close run during finalization even if the native node has been corrupted.
    /// </summary>
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
            OnDispose();
        else
            OnFinalize();
    }

    public void Dispose()
    {
        Dispose(true);

        // Close has already run, so the finalizer must not call it a second time.
        System.GC.SuppressFinalize(this);
    }
    #endregion
}
