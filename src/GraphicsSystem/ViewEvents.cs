using System.Runtime.CompilerServices;
using System.Security.Permissions;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.GraphicsSystem
{
    /// <summary>
    /// Defines the delegate used to dispatch events to update the view.
    /// </summary>
    /// <param name="sender">
    /// Source of the event.
    /// </param>
    /// <param name="e">
    /// Event data.
    /// </param>
    public delegate void ViewToBeUpdatedEventHandler(object sender, ViewUpdateEventArgs e);

    /// <summary>
    /// Defines the delegate used to dispatch events when the view is created.
    /// </summary>
    /// <param name="sender">
    /// Source of the event.
    /// </param>
    /// <param name="e">
    /// Event data.
    /// </param>
    public delegate void ViewWasCreatedEventHandler(object sender, ViewEventArgs e);

    /// <summary>
    /// Defines the delegate used to dispatch events when the view is destroyed.
    /// </summary>
    /// <param name="sender">
    /// Source of the event.
    /// </param>
    /// <param name="e">
    /// Event data.
    /// </param>
    public delegate void ViewToBeDestroyedEventHandler(object sender, ViewEventArgs e);

    /// <summary>
    /// Defines the delegate used to dispatch events when the view is updated.
    /// </summary>
    /// <param name="sender">
    /// Source of the event.
    /// </param>
    /// <param name="e">
    /// Event data.
    /// </param>
    public delegate void ViewWasUpdatedEventHandler(object sender, ViewUpdateEventArgs e);

    /// <summary>
    /// Identifies that this was a camera update for a 3D view.
    /// </summary>
    public enum ViewUpdateFlags
    {
        /// <summary>
        /// Camera was changed.
        /// </summary>
        CameraChanged = 1,
    }
}
