using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace EvnoTec.ZaldeLix.Internal
{
  /// <summary>
  /// Considered to be an internal interface, may change without notice.
  /// </summary>
  public delegate void ShareRecentFileCallback(string path, string filename, string provider, int nAccessTime, bool bSuccessfullyAdded);

  /// <summary>
  /// Considered to be an internal interface, may change without notice.
  /// </summary>
  public delegate void WebMobileRecentDocsCallback(string filePath);

  /// <summary>
  /// Considered to be an internal interface, may change without notice.
  /// </summary>
  public delegate void GetSharedRecentFilesCallback(List<SharedRecentFileData> data, int nItems);
}
