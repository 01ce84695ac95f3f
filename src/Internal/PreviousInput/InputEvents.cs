using System;
using System.Runtime.CompilerServices;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.GraphicsInterface;

namespace EvnoTec.ZaldeLix.Internal.PreviousInput
{
    /// <summary>
    /// Defines the delegate used to handle the <see cref='EvnoTec.ZaldeLix.Windows.InputStringManager.InputString'/> event.
    /// </summary>
    /// <param name="sender">
    /// The source of the event.
    /// </param>
    /// <param name="e">
    /// The <see cref="EvnoTec.ZaldeLix.Windows.InputStringEventArgs"/> instance containing the event data.
    /// </param>
    public delegate void InputStringEventHandler(object sender, InputStringEventArgs e);

    /// <summary>
    /// Defines the delegate used to pass requests to select a pickfirst set.
    /// </summary>
    /// <param name="sender">
    /// The source of the event.
    /// </param>
    /// <param name="e">
    /// A <see cref="System.EventArgs"/> instance containing the event data.
    /// </param>
    public delegate void SelectEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Defines the delegate used to pass requests to select a pickfirst set.
    /// </summary>
    /// <param name="sender">
    /// The source of the event.
    /// </param>
    /// <param name="e">
    /// A <see cref="EvnoTec.ZaldeLix.Windows.SelectOperationEventArgs"/> instance containing the event data.
    /// </param>
    public delegate void SelectOperationEventHandler(object sender, SelectOperationEventArgs e);

    /// <summary>
    /// Defines the delegate used when an angle is requested.
    /// </summary>
    /// <param name="sender">
    /// The source of the event.
    /// </param>
    /// <param name="e">
    /// Event data.
    /// </param>
    public delegate void GetAngleEventHandler(object sender, GetInputEventArgs e);

    /// <summary>
    /// Defines the delegate used when a distance is requested.
    /// </summary>
    /// <param name="sender">
    /// The source of the event.
    /// </param>
    /// <param name="e">
    /// Event data.
    /// </param>
    public delegate void GetDistanceEventHandler(object sender, GetInputEventArgs e);

    /// <summary>
    /// Defines the delegate used when input is requested.
    /// </summary>
    /// <param name="sender">
    /// The source of the event.
    /// </param>
    /// <param name="e">
    /// Event data.
    /// </param>
    public delegate void GetInputEventHandler(object sender, GetInputEventArgs e);
}
