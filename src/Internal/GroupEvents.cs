using System;

namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    /// Defines the delegate used to pass group events.
    /// </summary>
    /// <param name="sender">
    /// Source of the event.
    /// </param>
    /// <param name="e">
    /// Event data.
    /// </param>
    public delegate void GroupControlEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Defines the delegate used when the keyboard focus of a group changes.
    /// </summary>
    public delegate void FocusChangedEventHandler(GroupControl sender);

    /// <summary>
    /// Defines the delegate used when a group was resized.
    /// </summary>
    public delegate void GroupResizedEventHandler(GroupControl sender);

    /// <summary>
    /// Defines the delegate used when a group was hidden or shown.
    /// </summary>
    public delegate void HiddenChangedEventHandler(GroupControl sender, bool bHidden);

    /// <summary>
    /// Events that can occure with a GroupControl.
    /// </summary>
    [Flags]
    public enum GroupControlEventIndex
    {
        /// <summary>
        /// Group control was made visible.
        /// </summary>
        Show,
        
        /// <summary>
        /// Group control was hidden.
        /// </summary>
        Hide,
        
        /// <summary>
        /// Chevron of the group header was clicked.
        /// </summary>
        ChevronClick,
        
        /// <summary>
        /// Title button of the group header was clicked.
        /// </summary>
        TitleButtonClick,
        
        /// <summary>
        /// Keyboard focus changed to or from group.
        /// </summary>
        FocusChange,
        
        /// <summary>
        /// Group was resized.
        /// </summary>
        Resize
    }
}
