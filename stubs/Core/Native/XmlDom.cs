// Stand-in for the MSXML DOM node that the layer's XML configuration sections use, over a
// System.Xml element: its child elements, found by name, and its attributes. Methods return
// HRESULTs: S_OK (0), S_FALSE (1) when nothing was found, a failure code for a missing attribute
// that is to be removed.
using System;
using System.Xml;

public unsafe struct IXMLDOMNode
{
    private IntPtr m_state;

    /// <summary>
    /// The state of a node: the element and the references held on it.
    /// </summary>
    internal sealed class State
    {
        public XmlElement Element;
        public int References;
    }

    private State Host { get { return (State)NativeHeap.State(m_state); } }

    /// <summary>
    /// A node over the element, with one reference.
    /// </summary>
    internal static IXMLDOMNode* Create(XmlElement element)
    {
        State state = new State();
        state.Element = element;
        state.References = 1;
        return (IXMLDOMNode*)NativeHeap.Alloc(state, (ulong)sizeof(IXMLDOMNode));
    }

    public uint AddRef()
    {
        return (uint)++Host.References;
    }

    public uint Release()
    {
        int references = --Host.References;
        if (references == 0)
        {
            fixed (IXMLDOMNode* self = &this)
            {
                NativeHeap.Free(self);
            }
        }
        return (uint)references;
    }

    public int selectSingleNode(string name, IXMLDOMNode** result)
    {
        XmlElement child = Host.Element[XmlConvert.EncodeLocalName(name)];
        *result = child == null ? null : Create(child);
        return child == null ? 1 : 0;
    }

    /// <summary>
    /// Appends a new child element of that name.
    /// </summary>
    public int appendChildElement(string name, IXMLDOMNode** result)
    {
        XmlElement element = Host.Element;
        *result = Create((XmlElement)element.AppendChild(element.OwnerDocument.CreateElement(XmlConvert.EncodeLocalName(name))));
        return 0;
    }

    public int removeChild(IXMLDOMNode* child)
    {
        Host.Element.RemoveChild(child->Host.Element);
        return 0;
    }

    public int getAttribute(string name, out string value)
    {
        XmlAttribute attribute = Host.Element.GetAttributeNode(XmlConvert.EncodeLocalName(name));
        value = attribute == null ? null : attribute.Value;
        return attribute == null ? 1 : 0;
    }

    public int setAttribute(string name, string value)
    {
        Host.Element.SetAttribute(XmlConvert.EncodeLocalName(name), value);
        return 0;
    }

    public int removeAttribute(string name)
    {
        if (!Host.Element.HasAttribute(XmlConvert.EncodeLocalName(name)))
        {
            return unchecked((int)0x80070002); // HRESULT_FROM_WIN32(ERROR_FILE_NOT_FOUND)
        }
        Host.Element.RemoveAttribute(XmlConvert.EncodeLocalName(name));
        return 0;
    }
}
