/*
 * Offers PropertyChanged for data binding; instances come from an internal constructor taking a
 * native ZcApInputBuffer pointer.
 */
using System.ComponentModel;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    [EvnoTec.ZaldeLix.Runtime.WrapperAttribute("ZcApInputBuffer")]
    public sealed unsafe partial class InputBuffer : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        internal InputBuffer(ZcApInputBuffer* pInputBuffer) { }
    }
}
