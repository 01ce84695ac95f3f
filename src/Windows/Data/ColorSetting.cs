/*
 * Change-notifying colour setting whose name/value constructor stores nothing; PropertyChanged is
 * not raised here.
 */
using System.ComponentModel;
using System.Windows.Media;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    public sealed class ColorSetting : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public ColorSetting(string name, Color value)
        {
        }
    };
}
