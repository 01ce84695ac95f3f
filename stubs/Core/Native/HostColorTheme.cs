// Stand-in for the host CAD's colour theme: the COLORTHEME system variable (0 dark, 1 light); when it
// changes, the host tells the layer's active theme colour, as the native theme reactor does.
using EvnoTec.ZaldeLix.Internal;

internal static class HostColorTheme
{
    private static bool s_started;

    /// <summary>
    /// Starts watching the theme; called once by the host at start.
    /// </summary>
    public static void Start()
    {
        if (s_started)
        {
            return;
        }
        s_started = true;
        HostSystemVariables.Changed += (name, changed) =>
        {
            if (name == "COLORTHEME")
            {
                ActiveThemeColor.Instance().FireColorThemeChanged();
            }
        };
    }
}
