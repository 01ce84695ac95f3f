using System.Windows.Forms;

namespace EvnoTec.ZaldeLix.Internal.Forms
{
  public partial class InPlaceEditControl : TextBox, IMessageFilter
  {
  }
}
