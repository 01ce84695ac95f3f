/*
 * Private fields for a fixed UI element: display and enabled flags, avatar, text, two styles and
 * menu items.
 */
using System.Collections.Generic;
using System.Security.Permissions;


namespace EvnoTec.ZaldeLix.Internal.Windows
{
  public class ClicFixedUi
  {
    bool display;
    bool enabled;
    string avatar;
    string text;
    ClicUiStyle style;
    ClicUiStyle menustyle;
    uint itemcount;
    List<ClicMenuUi> menuitems;
  }
}
