/*
 * Static helpers that close a document, with or without saving, through the document's
 * CloseInternal, and that find the DocumentWindow wrapping a document's window.
 */
using System; 
using System.Runtime.InteropServices; 
using EvnoTec.ZaldeLix.DatabaseServices; 
using EvnoTec.ZaldeLix.Runtime; 
using EvnoTec.ZaldeLix.Windows; 
namespace EvnoTec.ZaldeLix.ApplicationServices
{
 public static partial class DocumentExtension
 {
  
  public static void CloseAndDiscard(Document doc)
  {
   // Discarding needs no file name, so null is passed.
   CloseInternal(doc, true, null);
  }
  
  public static void CloseAndSave(Document doc, string fileName)
  {
   CloseInternal(doc, false, fileName);
  }
  
  /// <summary>
  /// The same close as the document's own CloseAndDiscard and CloseAndSave.
  /// </summary>
  internal static void CloseInternal(Document doc, [MarshalAs(UnmanagedType.U1)] bool discard, string fileName)
  {
   doc.CloseInternal(discard, fileName);
  }
  
  public static DocumentWindow GetDocumentWindow(Document document)
  {
   // A null document or a document without a window yields null; otherwise the window collection
   // is searched by the window's native handle.
   if(document != null)
   {
    Window window = document.Window;
    if(window != null)
    {
     IntPtr ptr = window.Handle;
     return Application.DocumentWindowCollection.FindDocumentWindowByHandle(ptr);
    }
   }
   return null;
  }
 }
}
