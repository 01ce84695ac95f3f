/*
 * Three exclusive drag cursor choices, with Normal as the default 0.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public enum DragCursor
    {
        Normal = 0,
        None = 1,
        Selection = 2
    }
}
