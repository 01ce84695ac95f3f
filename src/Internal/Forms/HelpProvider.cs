/*
 * Three public static help identifier strings; they are not readonly, so callers can reassign
 * them.
 */
namespace EvnoTec.ZaldeLix.Internal.Forms
{
  public class HelpProvider
  {
    public HelpProvider()
    {
    }

    public static string HIDOK = "HIDOK";

    public static string HIDCANCEL = "HIDCANCEL";

    public static string HIDHELP = "HIDHELP";
  }
}
