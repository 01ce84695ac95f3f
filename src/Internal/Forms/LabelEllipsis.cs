/*
 * A Label subclass whose only member is an empty constructor.
 */
using System.Windows.Forms;

namespace EvnoTec.ZaldeLix.Internal.Forms
{
  public class LabelEllipsis : Label
  {
    public LabelEllipsis()
    {
    }
  }
}
