using System;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// One bit per editor event that the native input-context reactor forwards. The editor sets a
    /// bit when the event gets its first handler and clears it when the last one is removed.
    /// </summary>
    [Flags]
    internal enum MgInputContextReactorEvents : ulong
    {
        PromptForPoint = 0x1,
        PromptedForPoint = 0x2,
        PromptForCorner = 0x4,
        PromptedForCorner = 0x8,
        PromptForAngle = 0x10,
        PromptedForAngle = 0x20,
        PromptForDistance = 0x40,
        PromptedForDistance = 0x80,
        PromptForDouble = 0x100,
        PromptedForDouble = 0x200,
        PromptForInteger = 0x400,
        PromptedForInteger = 0x800,
        PromptForString = 0x1000,
        PromptedForString = 0x2000,
        PromptForKeyword = 0x4000,
        PromptedForKeyword = 0x8000,
        PromptForEntity = 0x10000,
        PromptedForEntity = 0x20000,
        PromptForEntityEnd = 0x40000,
        PromptForNestedEntity = 0x80000,
        PromptedForNestedEntity = 0x100000,
        PromptForSelection = 0x200000,
        PromptedForSelection = 0x400000,
        PromptForSelectionEnd = 0x800000,
        SelectionAdded = 0x1000000,
        SelectionRemoved = 0x2000000,
        Dragging = 0x4000000,
        DraggingEnded = 0x8000000,
        EnteringQuiescent = 0x10000000,
        LeavingQuiescent = 0x20000000,
        Rollover = 0x40000000
    }
}
