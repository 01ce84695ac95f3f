/*
 * Exposes a display event whose accessors add and remove handlers on a private delegate field;
 * ClicUiEventArgs carries no data.
 */
using System;
using System.Security.Permissions;

namespace EvnoTec.ZaldeLix.Internal.Windows
{
  public sealed class ClicUiEventArgs : System.EventArgs
  {
  }

  public class ClicUi
  {
    private ClicUiDisplayEventHandler clicUiDisplayEvent;

    public event ClicUiDisplayEventHandler ClicUiDisplay
    {
      add { clicUiDisplayEvent += value; }
      remove { clicUiDisplayEvent -= value; }
    }
  }
}
