// Stand-in for the tool-catalog engine's (ZcTc) native enum of tool types; the layer casts its
// ToolType to it by value.
namespace ZcTc
{
    public enum ToolType
    {
        kToolNormal = 1,
        kToolFlyout = 2,
        kToolText = 3,
        kToolSeparator = 4
    }
}
