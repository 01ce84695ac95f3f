using System.Runtime.CompilerServices;

namespace EvnoTec.ZaldeLix.Internal.Windows
{
    /// <summary>
    /// The delegate used to dispatch the InputCharactersQueued event.
    /// </summary>
    /// <param name="sender">
    /// Source of the event.
    /// </param>
    /// <param name="e">
    /// Event data.
    /// </param>
    public delegate void InputCharactersQueuedEventHandler(object sender, InputCharactersQueuedEventArgs e);

    /// <summary>
    /// The delegate used to dispatch the ClicUiDisplayHandler event.
    /// </summary>
    /// <param name="sender">
    /// Source of the event.
    /// </param>
    /// <param name="e">
    /// Event data.
    /// </param>
    public delegate void ClicUiDisplayEventHandler(object sender, ClicUiEventArgs e);
}
