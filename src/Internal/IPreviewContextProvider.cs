/*
 * Looks up a preview control and a preview rule, each by a name string.
 */
namespace EvnoTec.ZaldeLix.Internal
{
  public interface IPreviewContextProvider
  {
    ILivePreviewControl GetPreviewControl(string name);
    ILivePreviewRule GetPreviewRule(string name);
  }
}
