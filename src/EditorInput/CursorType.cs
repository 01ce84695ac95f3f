/*
 * Cursor kinds numbered 0 to 11 in sequence, plus NoSpecialCursor = -1. They are not flags, so a
 * variable holds one value at a time, and default(CursorType) is Crosshair.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public enum CursorType
    {
        
        NoSpecialCursor = -1,
        Crosshair = 0,
        RectangularCursor = 1,
        RubberBand = 2,
        NotRotated = 3,
        TargetBox = 4,
        RotatedCrosshair = 5,
        CrosshairNoRotate = 6,
        Invisible = 7,
        EntitySelect = 8,
        Parallelogram = 9,
        EntitySelectNoPerspective = 10,
        PickfirstOrGrips = 11
    }
}
