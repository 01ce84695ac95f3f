/*
 * Declares the items-changed delegate and an interface whose implementers raise ItemsChanged with
 * NotifyCollectionItemsChangedEventArgs.
 */
using System.Windows;
using System.Windows.Controls;

using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Windows.Data
{
	public delegate void NotifyCollectionItemsChangedEventHandler(object sender, NotifyCollectionItemsChangedEventArgs e);

    public interface INotifyCollectionItemsChanged
	{
		event NotifyCollectionItemsChangedEventHandler ItemsChanged;
	}
}
