/*
 * Event data naming the DocumentWindow that moved; the window is set by an internal constructor
 * and exposed through a getter only.
 */
using System;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Windows;
namespace EvnoTec.ZaldeLix.ApplicationServices
{
 public class DocumentWindowMovedEventArgs : EventArgs 
 {
  
  private DocumentWindow m_docWindow;
  
  internal DocumentWindowMovedEventArgs(DocumentWindow docWindow)
  {
   m_docWindow = docWindow;
  }
  
  public DocumentWindow DocumentWindow
  {
   get
   {
    return m_docWindow;
   }
  }
 }
}
