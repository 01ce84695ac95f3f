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
    /// The section keeps a reference to the node until Close.
    /// </summary>
    public unsafe ConfigurationSectionOnXmlNode(IXMLDOMNode* pNode, bool readOnly)
    {
        pNode->AddRef();
        m_pNode = pNode;
        m_readOnly = readOnly;
    }

    /// <summary>
    /// Releases the node at most once; a second call does nothing.
    /// </summary>
    public unsafe void Close()
    {
        if (m_pNode != null)
        {
            m_pNode->Release();
            m_pNode = null;
        }
    }

    /// <summary>
    /// A subsection is a child element of the section's node, named by the subsection.
    /// </summary>
    public unsafe IConfigurationSection CreateSubsection(string name)
    {
        throwIfReadOnly();
        IXMLDOMNode* pChild = null;
        System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(m_pNode->appendChildElement(name, &pChild));
        try
        {
            return new ConfigurationSectionOnXmlNode(pChild, false);
        }
        finally
        {
            pChild->Release();
        }
    }

    /// <summary>
    /// Null when the section has no such child element.
    /// </summary>
    public unsafe IConfigurationSection OpenSubsection(string name)
    {
        IXMLDOMNode* pChild = null;
        if (m_pNode->selectSingleNode(name, &pChild) != 0 || pChild == null)
            return null;
        try
        {
            return new ConfigurationSectionOnXmlNode(pChild, m_readOnly);
        }
        finally
        {
            pChild->Release();
        }
    }

    public unsafe bool ContainsSubsection(string name)
    {
        IXMLDOMNode* pChild = null;
        if (m_pNode->selectSingleNode(name, &pChild) != 0 || pChild == null)
            return false;
        pChild->Release();
        return true;
    }

    public unsafe void DeleteSubsection(string name)
    {
        throwIfReadOnly();
        IXMLDOMNode* pChild = null;
        if (m_pNode->selectSingleNode(name, &pChild) != 0 || pChild == null)
            throw new System.ArgumentException("No such subsection.", "name");
        try
        {
            System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(m_pNode->removeChild(pChild));
        }
        finally
        {
            pChild->Release();
        }
    }

    /// <summary>
    /// A property is an attribute of the section's node.
    /// </summary>
    public unsafe bool Contains(string name)
    {
        string value;
        return m_pNode->getAttribute(name, out value) == 0;
    }

    public unsafe void Delete(string name)
    {
        throwIfReadOnly();
        System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(m_pNode->removeAttribute(name));
    }

    /// <summary>
    /// Values are kept as text, written with the value's type converter in the invariant culture;
    /// reading converts back to the type of defaultValue, which is returned when the attribute is
    /// missing.
    /// </summary>
    public unsafe object ReadProperty(string name, object defaultValue)
    {
        string text;
        if (m_pNode->getAttribute(name, out text) != 0)
            return defaultValue;
        if (defaultValue == null)
            return text;
        return System.ComponentModel.TypeDescriptor.GetConverter(defaultValue.GetType()).ConvertFromInvariantString(text);
    }

    public unsafe void WriteProperty(string name, object value)
    {
        throwIfReadOnly();
        string text = System.ComponentModel.TypeDescriptor.GetConverter(value.GetType()).ConvertToInvariantString(value);
        System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(m_pNode->setAttribute(name, text));
    }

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
