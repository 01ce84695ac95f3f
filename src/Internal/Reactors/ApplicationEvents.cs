using System;

namespace EvnoTec.ZaldeLix.Internal.Reactors
{
    /// <summary>
    /// Defines the delegate used to dispatch window sizing events.
    /// </summary>
    /// <param name="sender">
    /// Source of the event.
    /// </param>
    /// <param name="e">
    /// Event data.
    /// </param>
    public delegate void ApplicationMainWindowSizedEventHandler(object sender, ApplicationMainWindowStateChangedEventArgs e);

    /// <summary>
    /// Defines the delegate used to dispatch window moved events.
    /// </summary>
    /// <param name="sender">
    /// Source of the event.
    /// </param>
    /// <param name="e">
    /// Event data.
    /// </param>
    public delegate void ApplicationMainWindowMovedEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Defines the delegate used to dispatch window visible changed events.
    /// </summary>
    /// <param name="sender">
    /// Source of the event.
    /// </param>
    /// <param name="e">
    /// Event data.
    /// </param>
    public delegate void ApplicationMainWindowVisibleChangedEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Defines the delegate used to dispatch window sizing events.
    /// </summary>
    /// <param name="sender">
    /// Source of the event.
    /// </param>
    /// <param name="e">
    /// Event data.
    /// </param>
    public delegate void ApplicationDockLayoutChangedEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Same parameters as the moved, visible-changed and dock layout handlers. One method fits any
    /// of them, but an instance of one delegate type does not convert to another. It carries plain
    /// EventArgs, so the event passes no frame data.
    /// </summary>
    public delegate void ApplicationDocumentFrameChangedEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Defines the delegate used to dispatch sizing events of a window given by its handle.
    /// </summary>
    /// <param name="sender">
    /// Source of the event.
    /// </param>
    /// <param name="hWnd">
    /// Handle of the sized window.
    /// </param>
    /// <param name="e">
    /// Event data.
    /// </param>
    public delegate void WindowSizedEventHandler(object sender, IntPtr hWnd, ApplicationMainWindowStateChangedEventArgs e);
}
