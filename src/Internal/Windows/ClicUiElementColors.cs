/*
 * An empty class; ClicUiStyle holds one for the normal state and one for the hover state.
 */
using System.Windows;
using System.Windows.Interop;
using System.Security.Permissions;

namespace EvnoTec.ZaldeLix.Internal.Windows
{
  public class ClicUiElementColors
  {
  }
}
