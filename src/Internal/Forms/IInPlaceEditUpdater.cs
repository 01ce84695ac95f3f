using System.Runtime.CompilerServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal.Forms
{
    /// <summary>
    /// When a derived class provides an in-place edit updating service, it must
    /// implmenting this interface and register an instance of that implmenting
    /// class with the <see cref="EvnoTec.ZaldeLix.Windows.InPlaceEditControl"/>.
    /// </summary>
    public interface IInPlaceEditUpdater
    { 
        /// <summary>
        ///  Determines whether new text is proper data for the widget.
        /// </summary>
        /// <param name="edit">
        /// A <see cref="EvnoTec.ZaldeLix.Windows.InPlaceEditControl"/> designating the edit widget.
        /// </param>
        /// <param name="text">
        /// A string designating the proposed text.
        /// </param>
        /// <returns>
        /// True or false.
        /// </returns>
        bool IpeIsValidText(InPlaceEditControl edit, string text);

        /// <summary>
        /// Gets called when the text control is closed and should
        /// hold new value of text inside.
        /// </summary>
        /// <param name="edit">
        /// A <see cref="EvnoTec.ZaldeLix.Windows.InPlaceEditControl"/> designating the edit widget.
        /// </param>
        /// <param name="text">
        /// A string designating the text to accept and store.
        /// </param>
        void IpeUpdateText(InPlaceEditControl edit, string text);
    }
}
