/*
 * Event data carrying the RecentDocument whose pin state changed; only this assembly can create
 * it, and the document cannot be replaced afterwards.
 */
using System;
using EvnoTec.ZaldeLix.Runtime;
namespace EvnoTec.ZaldeLix.ApplicationServices
{
  
 public sealed class DocumentPinStateChangedEventArgs : EventArgs
 {
  private readonly RecentDocument m_document;
  internal DocumentPinStateChangedEventArgs(RecentDocument doc)
  {
   m_document = doc;
  }
  
  public RecentDocument RecentDocument
  {
   get
   {
    return m_document;
   }
  }
 }
}
