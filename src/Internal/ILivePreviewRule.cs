/*
 * Rule contract that exposes only whether preview is allowed.
 */
namespace EvnoTec.ZaldeLix.Internal
{
  public interface ILivePreviewRule
  {
    bool IsPreviewAble { get; }
  }
}
