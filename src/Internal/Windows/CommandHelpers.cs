using System;

using System.Windows;
using System.Windows.Markup;

using EvnoTec.ZaldeLix.Windows;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.GraphicsInterface;
using System.Windows.Controls;


namespace EvnoTec.ZaldeLix.Internal.Windows
{
  /// <summary>
  /// Arguments containing characters.
  /// </summary>
  public class InputCharactersQueuedEventArgs : EventArgs
  {
    // Variables
    private System.String m_chars = null;
    // Constructors

    /// <summary>
    /// For internal use only.
    /// </summary>
    /// 
    internal unsafe InputCharactersQueuedEventArgs(sbyte * chars)
    {

    }
  }

  /// <summary>
  /// Throat listens to the command process.
  /// </summary>
  /// 
  public class CommandThroat
  {
    // Global variables
    private static unsafe MyCmdThroatReactor* m_pReactor = null;
    /// <summary>
    /// The static backing delegate keeps subscribers alive for the whole process unless they
    /// unsubscribe.
    /// </summary>
    private static InputCharactersQueuedEventHandler m_inputCharactersQueued;

    /// <summary>
    /// The event fires when a character is queued ready for inclusion in the next command.
    /// </summary>
    public static event InputCharactersQueuedEventHandler InputCharactersQueued
    {
      // Handlers are combined with delegate arithmetic, so subscribing twice means the handler is
      // called twice.
      add { m_inputCharactersQueued += value; }
      remove { m_inputCharactersQueued -= value; }
    }
  }
}
