/*
 * Selection methods numbered 0 to 5, with Unavailable = -1 below them.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public enum SelectionMethod
    {
        
        Unavailable = -1,
        NonGraphical = 0,
        PickPoint = 1,
        Window = 2,
        Crossing = 3,
        Fence = 4,
        SubEntity = 5
    }
}
