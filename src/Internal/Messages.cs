/*
 * Button, icon and result codes for a message output delegate that returns the button the user
 * chose.
 */
namespace EvnoTec.ZaldeLix.Internal
{
    public enum MessageButtonEnum
    {
        kOK = 0,
        kOKCancel = 1,
        kYesNoCancel = 3,
        kYesNo = 4
    }

    /// <summary>
    /// Icon values step by 16 (0, 16, 48, 64) and are not contiguous, so iterate them with
    /// Enum.GetValues rather than a counter.
    /// </summary>
    public enum MessageIconEnum
    {
        kNone = 0,
        kError = 16,
        kWarning = 48,
        kInformation = 64
    }

    /// <summary>
    /// Result values skip 3 to 5, and kNone is 0, so a default result reads as no answer.
    /// </summary>
    public enum MessageResultEnum
    {
        kNone = 0,
        kOK = 1,
        kCancel = 2,
        kYes = 6,
        kNo = 7
    }

    public delegate MessageResultEnum outputMessageHandler(string message, string caption, MessageIconEnum icon, MessageButtonEnum buttons);
}
