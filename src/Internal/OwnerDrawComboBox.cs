/*
 * Declares an owner-draw combo box deriving from COwnerDrawComboBoxWrapper, adding only a
 * parameterless constructor.
 */
using System.Windows.Forms;
using EvnoTec.ZaldeLix.Colors;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms.Design;

namespace EvnoTec.ZaldeLix.Internal
{
    public class OwnerDrawComboBox : COwnerDrawComboBoxWrapper
    {
        public OwnerDrawComboBox()
        { }
    }
}
