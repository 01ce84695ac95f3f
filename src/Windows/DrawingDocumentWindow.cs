/*
 * Wraps a native drawing document window and resolves the Document shown in it.
 */
using System;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.Runtime;
namespace EvnoTec.ZaldeLix.Windows
{
 [Wrapper("ZcApDwgDocWindow")]
 public class DrawingDocumentWindow : DocumentWindow
 {
  
  public Document Document
  {
   get
   {
    return (Document)GetDocumentInternal();
   }
  }
  
  internal static unsafe DrawingDocumentWindow Create(IntPtr unmanagedPointer)
  {
   return Create((ZcApDwgDocWindow*)unmanagedPointer.ToPointer());
  }
  
  internal unsafe static DrawingDocumentWindow Create(ZcApDwgDocWindow *docWindow)
  {
   // A null pointer or a missing window collection gives null; otherwise a new wrapper is made on
   // every call and registered in the collection under the native pointer.
   if(docWindow == null)
   {
    return null;
   }
   DrawingDocumentWindow window;
   MultiDocWindowCollection documentWindowCollection = Application.DocumentWindowCollection;
   if (documentWindowCollection == null)
   {
    return null;
   }
   window = new DrawingDocumentWindow(docWindow);
   documentWindowCollection.AddDocumentWindow((ZcApDocWindow*)docWindow, window);
   return window;
  }
  
  protected unsafe DrawingDocumentWindow(ZcApDwgDocWindow *docWindow) : base((ZcApDocWindow*)docWindow)
  {
  }
  
  protected unsafe override object GetDocumentInternal()
  {
   ZcApDocument* doc;
   ZcApDwgDocWindow* unmanagedPtr = (ZcApDwgDocWindow*)GetImpObj();
   // Returns null when the wrapper has no native object or the window has no native document;
   // otherwise Document.Create wraps the document pointer.
   if(unmanagedPtr == null)
   {
    return null;
   }
   doc = Module1.git(unmanagedPtr);
   if(doc == null)
   {
    return null;
   }
   return Document.Create(doc);
  }
 }
}
