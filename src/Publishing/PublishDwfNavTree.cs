/*
 * Managed wrapper over a native 3D DWF navigation-tree node, reached through the base class's
 * unmanaged pointer. The two flag properties are write-only: each casts the native node to the
 * navigation-tree node type and forwards the value. Children builds a new collection object on
 * every read, and that object only stores a reference to its parent node.
 */
using System;

namespace EvnoTec.ZaldeLix.Publishing
{
[Runtime.Wrapper("Zc3dDwfNavTreeNode")]
unsafe public sealed class Dwf3dNavigationTreeNode : Runtime.RXObject {
        
        #region constructor/destructor

        internal Dwf3dNavigationTreeNode (IntPtr unmanagedPointer, bool autoDelete) 
            : base (unmanagedPointer, autoDelete) {
        }
        
        #endregion

        #region Helper functions

        internal Zc3dDwfNavTreeNode* GetImpObj()
        {
            IntPtr pObj = UnmanagedObject;
            return (Zc3dDwfNavTreeNode*) pObj.ToPointer ();
        }

        #endregion
  public Dwf3dNavigationTreeNodeCollection Children
  {
    get
    {
      return new Dwf3dNavigationTreeNodeCollection(this);
    }
  }
  public bool IsBlock
  {
    set
    {
      ZcMg3dDwfNavigationTreeNode * pMg3dDwfTreeNode = (ZcMg3dDwfNavigationTreeNode*)(this.GetImpObj());
      // A null pointer means no native object is attached, so the setter throws
      // InvalidOperationException rather than dereferencing it.
      if (pMg3dDwfTreeNode == null) {
        throw new InvalidOperationException();
      }
      pMg3dDwfTreeNode->set_isBlock(value);
    }
  }

  public bool IsGroup
  {
    set
    {
      ZcMg3dDwfNavigationTreeNode * pMg3dDwfTreeNode = (ZcMg3dDwfNavigationTreeNode*)(this.GetImpObj());
      if (pMg3dDwfTreeNode == null) {
        throw new InvalidOperationException();
      }
      pMg3dDwfTreeNode->set_isGroup(value);
    }
  }
}
public sealed class Dwf3dNavigationTreeNodeCollection
{
  // Fields
  private Dwf3dNavigationTreeNode m_DNTNnode;

  // Constructors
  internal Dwf3dNavigationTreeNodeCollection(Dwf3dNavigationTreeNode node)
  {
    this.m_DNTNnode = node;
  }
}
}
