/*
 * Declares an empty public class with no members or state.
 */
using System.Windows;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.ApplicationServices;
using System.Security.Permissions;

namespace EvnoTec.ZaldeLix.Internal.Windows
{
  public class ProfileManager
  {
  }

}
