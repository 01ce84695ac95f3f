/*
 * Static helpers that open a drawing through a DocumentCollection, each forwarding to its
 * three-argument Open with null as the last argument.
 */
using System.Runtime.CompilerServices; 
using System.Runtime.InteropServices; 
using EvnoTec.ZaldeLix.Internal; 
using EvnoTec.ZaldeLix.Runtime; 
namespace EvnoTec.ZaldeLix.ApplicationServices
{
 public static class DocumentCollectionExtension
 {
  
  public static Document Open(DocumentCollection docCol, string fileName, [MarshalAs(UnmanagedType.U1)] bool bForReadOnly)
  {
   return docCol.Open(fileName, bForReadOnly, null);
  }
  
  /// <summary>
  /// Without a read-only flag, the file opens read-only.
  /// </summary>
  public static Document Open(DocumentCollection docCol, string fileName)
  {
   return docCol.Open(fileName, true, null);
  }
 }
}
