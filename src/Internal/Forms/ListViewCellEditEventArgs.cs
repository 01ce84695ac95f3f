/*
 * Argument type for ExListView.CellEditEventHandler; it declares no members.
 */
namespace EvnoTec.ZaldeLix.Internal.Forms
{
  public class ListViewCellEditEventArgs
  {
  }
}
