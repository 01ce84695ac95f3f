/*
 * Declares enums of multiline edit command codes and error codes, together with static entry
 * points for looking up the background color, adjusting a foreground color, closing a cached style
 * and processing an edit command.
 */
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Colors;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace EvnoTec.ZaldeLix.Internal
{
    public class MlinesMgdServices
    {
        /// <summary>
        /// Values count up from Cancel = 0 to WeldAll = 12, so MaxCommandCode (13) equals the
        /// number of real codes and can bound range checks.
        /// </summary>
        public enum CommandCode
        {
            Cancel,
            ClosedCross,
            OpenCross,
            MergedCross,
            ClosedTee,
            OpenTee,
            MergedTee,
            CornerJoint,
            AddVertex,
            DelVertex,
            CutSingle,
            CutAll,
            WeldAll,
            MaxCommandCode
        };

        /// <summary>
        /// Ok is 0, so zero means success; MaxErrorCode (11) is one past StyleInUse.
        /// </summary>
        public enum MLError
        {
            Ok,
            GeneralError,
            MaxLinesReached,
            InvalidName,
            InvalidDescription,
            InvalidAngle,
            InvalidOffset,
            InvalidStyle,
            CouldNotOpenFile,
            CouldNotReadFile,
            StyleInUse,
            MaxErrorCode
        };

        /// <summary>
        /// With no access modifier the constructor is private, so outside code cannot create
        /// instances.
        /// </summary>
        MlinesMgdServices()
        { }

        static public void GetDisplayBGColor(EvnoTec.ZaldeLix.Colors.Color mgColor)
        {
        }

        /// <summary>
        /// The foreground is passed by ref so an adjusted color can be written back into the
        /// caller's variable.
        /// </summary>
        static public void AdjustColorToBackground(ref System.Drawing.Color mgForeground, System.Drawing.Color mgBackground)
        {
        }

        static public void CloseCachedMLStyle()
        {
        }

        static public void ProcessMlEditCommand(CommandCode commandCode)
        {
        }
    }
}
