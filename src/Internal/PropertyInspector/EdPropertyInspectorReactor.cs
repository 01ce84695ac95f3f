using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.GraphicsInterface;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.GraphicsSystem;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.ApplicationServices;

namespace EvnoTec.ZaldeLix.Internal.PropertyInspector
{
    /// <summary>
    /// Defines the property categories supported by the property inspector.
    /// </summary>
    public enum PropertyCategoryId
    {
        /// <summary>
        /// Nil is -1, not 0, so a default-initialised value (0) matches no member.
        /// </summary>
        Nil = -1,
        /// <summary>
        /// Built-in categories count down from -2 to -25 without gaps; Attributes, at 2941, is the
        /// only positive member.
        /// </summary>
        Misc = -2,

        /// <summary>
        /// The font category is shared by the TEXT and ATTDEF entity types.
        /// </summary>
        Font = -3, 
        
        Position = -4,
        Appearance = -5, 
        Behavior = -6, 
        Data = -7, 
        List = -8,

        /// <summary>
        /// The text category is shared by the MTEXT, TEXT and ATTDEF entity types.
        /// </summary>
        Text = -9, 
        
        /// <summary>
        /// The scale category is used by hatch entities only.
        /// </summary>
        Scale = -10, 
        Dde = -11, 
        /// <summary>
        /// Values are explicit, so reordering members here leaves every id unchanged.
        /// </summary>
        General = -12, 

        /// <summary>
        /// The mass category is used by line entities only.
        /// </summary>
        Mass = -13, 

        /// <summary>
        /// The hatch category is used by hatch entities only.
        /// </summary>
        Pattern = -14,

        /// <summary>
        /// The data point category is used by point entities only.
        /// </summary>
        DataPoints = -15, 
        
        Mesh = -16,
        
        /// <summary>
        /// The image adjust category is used by image entities only.
        /// </summary>
        ImageAdjust = -17, 

        /// <summary>
        /// The control point category is used by point entities only.
        /// </summary>
        ControlPoints = -18,
        
        PrimaryUnits = -19, 
        AltUnits = -20,
        Fit = -21, 
        LinesArrows = -22,
        Tolerances = -23,
        Table = -24,
        Geometry = -25,
        Attributes = 2941 // Used for Attribute Order sorting rule
    }

    /// <summary>
    /// The delegate used to dispatch property inspector events.
    /// </summary>
    /// <param name="sender">
    /// Source of the event.
    /// </param>
    /// <param name="e">
    /// Event data.
    /// </param>
    public delegate void PropertyInspectorEventHandler(object sender, PropertyInspectorEventArgs e);
}
