using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    /// Mode flags used by the OPM service.
    /// </summary>
    public enum OPMModeFlags
    {
        /// <summary>
        /// Whether there is a selection.
        /// </summary>
        Selection = 1,

        /// <summary>
        /// Whether a valid <b>ResultBuffer</b> (not Nil) representing the input selection set 
        /// is given as an argument when the OPMObjectFilter is called.
        /// </summary>
        ZeroSelection = 2,

        /// <summary>
        /// Whether the selection set request came from the RedrawObject or QuerySelectionSet command.
        /// </summary>
        FromCommand = 4,

        /// <summary>
        /// Whether the Change Prop dialog is to be launched.
        /// </summary>
        InvokeDialog = 8,

        /// <summary>
        /// Whether the Edit Hatch dialog is active. This flag is also set with the InvokeDialog flag if hatch dialog is launched.
        /// </summary>
        HatchPattern = 16,
        
        /// <summary>
        /// Composite of InvokeDialog | HatchPattern
        /// </summary>
        InvokeHatchDialog = (InvokeDialog | HatchPattern)
    }

    /// <summary>
    /// Indicates whether add in application can or wants to handle the property update
    /// </summary>
    public enum OPMStatus
    {
        /// <summary>
        /// OPM will handle the property
        /// </summary>
        OK,

        /// <summary>
        /// propertyName arg is NOT handled by this.
        /// </summary>
        InvalidProperty,
        
        /// <summary>
        /// propertyValue arg is NOT handled by this.
        /// </summary>
        InvalidPropertyValue,
        
        /// <summary>
        /// When e.mode is _CHNGPROP_MODE_ZAP, the newValue arg is not a valid value for this property.
        /// </summary>
        InvalidPropertyType,

        /// <summary>
        /// Category is NOT an acceptable category type for this property.
        /// </summary>
        InvalidPropertyCategory,

        /// <summary>
        /// Failed to update property
        /// </summary>
        Failed,
    }
}
