/*
 * Private fields for a temporal UI element: display and enabled flags, badge, text, a style and
 * action bytes.
 */
using System.Windows;
using System.Windows.Interop;
using System.Security.Permissions;

namespace EvnoTec.ZaldeLix.Internal.Windows
{
  public class ClicTemporalUi
  {
    bool display;
    bool enabled;
    string badge;
    string text;
    ClicUiStyle style;
    byte[] action;
  }
}
