namespace EvnoTec.ZaldeLix.Internal
{
    public class AppMenuUtil
    {
        /// <summary>
        /// Always returns the pair (null, 0), reading and changing no state.
        /// </summary>
        public static (string, int) Initialize()
        {
            (string, int) ret = (null, 0);
            return ret;
       }
    }
}
