using System;
using System.Runtime.CompilerServices;
using System.Security;
using EvnoTec.ZaldeLix.GraphicsInterface;
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.Internal.PreviousInput
{
    /// <summary>
    /// Defines the different modes of input used by the Input Manager.
    /// </summary>
    public enum InputModes
    {
        /// <summary>
        /// Not handling input.
        /// </summary>
        None = 0,
        
        /// <summary>
        /// Getting a Point type input.
        /// </summary>
        Point = 1,
        
        /// <summary>
        /// Getting an Angle type input.
        /// </summary>
        Angle = 2,
        
        /// <summary>
        /// Getting a Distance type input.
        /// </summary>
        Distance = 4,
        
        /// <summary>
        /// Getting an Orientation type input.
        /// </summary>
        Orientation = 8,
        
        /// <summary>
        /// Getting a Corner type input.
        /// </summary>
        Corner = 16,
        
        /// <summary>
        /// Getting a scale factor input.
        /// </summary>
        ScaleFactor = 32,
        
        /// <summary>
        /// Getting a string type input.
        /// </summary>
        String = 64,
        
        /// <summary>
        /// Getting a keyword type input.
        /// </summary>
        kword = 128,
        
        /// <summary>
        /// Getting an Integer type input.
        /// </summary>
        Integer = 256,
        
        /// <summary>
        /// Getting an AcCmColor type input.
        /// </summary>
        Color = 512,
        
        /// <summary>
        /// Getting a Real type input.
        /// </summary>
        Real = 2048,
        
        /// <summary>
        /// Requesting a single entity selection.
        /// </summary>
        EntSel = 4096,
        
        /// <summary>
        /// Requesting a nested entity selection.
        /// </summary>
        Nentsel = 8192,
        
        /// <summary>
        /// Requesting a selection of one or more entities.
        /// </summary>
        SSGet = 16384,
        
        /// <summary>
        /// Getting a drag input.
        /// </summary>
        Drag = 32768,
        
        /// <summary>
        /// Requesting command input.
        /// </summary>
        Cmd = 65536,
        
        /// <summary>
        /// Requesting unknown command input.
        /// </summary>
        UnknownCmd = 131072,
        
        /// <summary>
        /// Getting a vector type input.
        /// </summary>
        Vector = 262144,
        
        /// <summary>
        /// Getting a Scale Factor type input.
        /// </summary>
        ScaleFactor2 = 524288,
        
        /// <summary>
        /// Getting a point with dynamic dimensioning type input.
        /// </summary>
        DynDimGetPoint = 1048576,
        
        /// <summary>
        /// Getting a raw angle type input.
        /// </summary>
        RawAngle = 8388608,
        
        /// <summary>
        /// Composite mode indicating active input using any of the Get methods.
        /// </summary>
        AllGetInput = 16284671
    }

    /// <summary>
    /// Defines the bit-coded value used to control the Get methods.
    /// </summary>
    [Flags]
    public enum InputControlFlags
    {
        /// <summary>
        /// Whether indeterminate input is allowed.
        /// </summary>
        udNONE = 0,
        
        /// <summary>
        /// Whether a point is to be based on the last selected point.
        /// </summary>
        udBASE = 1,
        
        /// <summary>
        /// Whether the point must be parallel to an axis.
        /// </summary>
        udORTHO = 2,
        
        /// <summary>
        /// Whether string input will not be "sanitized" by verifying 
        /// that no invalid consecutive dot characters are present, nor that any 
        /// character quotes are in place.
        /// </summary>
        udWNOSORT = udORTHO,
        
        /// <summary>
        /// Whether entering a default value is allowed.
        /// </summary>
        udNULLOK = 4,
        
        /// <summary>
        /// Whether display keywords automatically, one or more of the supported keywords.
        /// </summary>
        udKWORD = 8,
        
        /// <summary>
        /// Whether the user must always drag to specify a point, vector or orientation 
        /// using the pointing device. Typed input of the point or vector will not be accepted.
        /// </summary>
        udDRAG = 16,
        
        /// <summary>
        /// Whether the silent interactivity will not prevent the new special mask 
        /// from interrupting other commands.
        /// </summary>
        udSILENTETX = 32,
        
        /// <summary>
        /// Whether the crosshair cursor will be displayed to assist with point and vector pick input. 
        /// </summary>
        udCURSOR = 64,
        
        /// <summary>
        /// Whether the prompt string is displayed. 
        /// </summary>
        udMSG = 128,
        
        /// <summary>
        /// Whether cancels differences in the points from the previous pick point 
        /// changing into points from the time it was the last point. 
        /// </summary>
        udNOLAST = 256,
        
        /// <summary>
        /// Whether disables the limit checking for points to be in the limits of the current view. 
        /// </summary>
        udNOLIM = 512,
        
        /// <summary>
        /// Whether accepts integer input as the Other option even if Other is not specified on the keyword list.
        /// </summary>
        udOTHER = 1024,
        
        /// <summary>
        /// Whether accepts 0 as valid input.
        /// </summary>
        udNOZERO = 2048,
        
        /// <summary>
        /// Whether disallows negative input values for AcApRealData and AcApDistData.
        /// </summary>
        udNONEG = 4096,
        
        /// <summary>
        /// Whether or not the entity selected is highlighted (used with an EntSel and NEntSel).
        /// </summary>
        udENTITY = 8192,
        
        /// <summary>
        /// Whether the drag point will be used to create an elevation point.
        /// </summary>
        udGETZ = 16384,
        
        /// <summary>
        /// Whether RGRERR system variable (range error alert box) will be ignored for
        /// distance requests. 
        /// </summary>
        udNORANGEMSG = 32768,
        
        /// <summary>
        /// Whether the point filter is applied upon user input.
        /// </summary>
        udNOPFILT = 65536,
        
        /// <summary>
        /// Whether ignores object snap.
        /// </summary>
        udNOOSNAP = 131072,
        
        /// <summary>
        /// Whether the perspective view z equals 0 at the point of entry and not
        /// the perspective defined z.
        /// </summary>
        udFLATCUR = 262144,
        
        /// <summary>
        /// Whether the point will be displayed while the user is typing coordinates.
        /// </summary>
        udDISPLPT = 524288,
        
        /// <summary>
        /// Whether the prompt string is displayed, like the result of udMSG. 
        /// Otherwise, obtains the specified number of corners per rectangle.
        /// </summary>
        udMSGNUM = 1048576,
        
        /// <summary>
        /// Whether does not generate keyword based on the SortEnts mode of 0xff.
        /// </summary>
        udNOSMODE = 2097152,
        
        /// <summary>
        /// Whether specifies that a 2d point is required.
        /// </summary>
        ud2DDIST = 4194304,
        
        /// <summary>
        /// Whether the either the drag point or the mouse pointer is the point.
        /// </summary>
        udRESCAN = 8388608,
        
        /// <summary>
        /// Whether the point must have been picked after the command was called.
        /// </summary>
        udPOINTUP = 16777216,
        
        /// <summary>
        /// Whether acts on whether one or any of the items is blank. 
        /// For example, if this flag is set and either the X or Y of a 
        /// 2D point is blank or or prev, the function will return RTNORM. 
        /// </summary>
        udANYBLANK = 33554432,
        
        /// <summary>
        /// Whether acta only if the first item is blank. Otherwise, acts only in 
        /// the case that both items are blank. 
        /// For example, if this flag is set and the X 
        /// of a 2D point is blank or prev, the function will return RTNORM, but if the Y 
        /// is blank, it will not.
        /// </summary>
        udFIRSTBLANK = 67108864,
        
        /// <summary>
        /// Whether windows application errors are not shown.
        /// </summary>
        udIGNOREETX = 134217728,
        
        /// <summary>
        /// Whether we should try to ever return a point. (e.g. if UDMSGNUM, use
        /// base point if no point is available from the source.
        /// </summary>
        udPOINTOK = 268435456,
        
        /// <summary>
        /// Whether the point must be based on label position of the selected entity. 
        /// (used in conjunction with EntSel or NEntSel only).
        /// </summary>
        udLABELOK = 536870912,
        
        /// <summary>
        /// Whether the backslash at the end of the inputted string is not interpreted as a 
        /// line-continuation flag; rather, so that all inputted strings are read in their entirety. 
        /// Regular backslashes within the string will be interpreted in the normal way, as escape characters.
        /// </summary>
        udBKSL = 1073741824,
        
        /// <summary>
        /// A value for reserved (internal) use.
        /// </summary>
        udXCTL = -2147483648,
    }
}
