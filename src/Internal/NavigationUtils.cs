/*
 * Declares static entry points for navigation animation: showing settings, recording, playing,
 * pausing a recording and saving, all callable without creating an instance.
 */
namespace EvnoTec.ZaldeLix.Internal
{
    public class NavigationUtils
    {
        public NavigationUtils()
        { }

        static public void NavShowAnimationSetting()
        {
        }

        static public void NavRecordAnimation()
        {
        }

        static public void NavPlayAnimation()
        {
        }

        static public void NavPauseRecording()
        {
        }

        static public void NavSaveAnimation()
        {
        }
    }
}
