/*
 * An empty class with only a parameterless constructor and no state.
 */
namespace EvnoTec.ZaldeLix.Internal
{
  public class HelpCenter
  {
    public HelpCenter()
    {
    }
  }
}
