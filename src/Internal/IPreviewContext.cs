/*
 * Name and description pair that ILivePreviewControl inherits.
 */
namespace EvnoTec.ZaldeLix.Internal
{
  public interface IPreviewContext
  {
    string Description { get; set; }
    string Name { get; set; }
  }
}
