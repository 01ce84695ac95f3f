/*
 * Declares internal handler signatures for combine-mode changing and changed notifications.
 */
namespace EvnoTec.ZaldeLix.DataExtraction
{
	internal delegate void CombineModeChangedEventHandler(object sender, CombineModeChangedEventArgs e);
	internal delegate void CombineModeChangingEventHandler(object sender, CombineModeChangingEventArgs e);
}
