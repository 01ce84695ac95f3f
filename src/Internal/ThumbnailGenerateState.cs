namespace EvnoTec.ZaldeLix.Internal
{
  /// <summary>
  /// Values are explicit, 0 to 3; kRaw is the default.
  /// </summary>
  public enum ThumbnailGenerateState
  {
    kRaw = 0,	// 未生成
    kRequired = 1, // 需要生成
    kGenerating = 2, // 正在生成
    kGenerated = 3, // 已生成
  }
}
