/*
 * Declares a partial editor class that raises property-change notifications to binders.
 */
using System.ComponentModel;

namespace EvnoTec.ZaldeLix.Windows.Data
{
	public partial class AnimationEditor : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		public AnimationEditor()
		{
		}
	}
}
