/*
 * Private font settings (family, size, bold, italic) plus separate ClicUiElementColors for the
 * normal and hover states.
 */
using System.Windows;
using System.Windows.Interop;
using System.Security.Permissions;

namespace EvnoTec.ZaldeLix.Internal.Windows
{
  public class ClicUiStyle
  {

    string fontfamily;
    uint fontsize;
    bool fontbold;
    bool fontitalic;
    ClicUiElementColors normal;
    ClicUiElementColors hover;
  }
}
