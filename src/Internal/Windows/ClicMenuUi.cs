/*
 * Private fields for a menu item: text, an enabled flag and action bytes.
 */
using System.Security.Permissions;

namespace EvnoTec.ZaldeLix.Internal.Windows
{
  public class ClicMenuUi
  {

    string text;
    bool enabled;
    byte[] action;
  }
}
