// Stand-in for the host's GraphicsInterface library: the drawing modes of transient graphics.
namespace EvnoTec.ZaldeLix.GraphicsInterface
{
    public enum TransientDrawingMode
    {
        Main = 0,
        Sprite = 1,
        DirectShortTerm = 2,
        Highlight = 3,
        DirectTopmost = 4,
        Contrast = 5
    }
}
