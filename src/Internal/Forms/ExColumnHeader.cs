/*
 * A ColumnHeader subclass with no members of its own; ExListView's column collection accepts it.
 */
using System.Windows.Forms;

namespace EvnoTec.ZaldeLix.Internal.Forms
{
  public class ExColumnHeader : ColumnHeader
  {
  }
}
