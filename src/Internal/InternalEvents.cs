/*
 * Delegate shapes for property change, title bar refresh, and getting or setting a value as a
 * string.
 */
namespace EvnoTec.ZaldeLix.Internal
{
    public delegate void PropertyChangedEventHandler(object sender, System.ComponentModel.PropertyChangedEventArgs e);

    public delegate void UpdateTitleBarEventHandler();

    public delegate string getValueAsStringHandler();

    public delegate void setValueAsStringHandler(string val);
}
