/*
 * Holds a nested enumeration of three server choices, with fixed integer values zero to two.
 */
namespace EvnoTec.ZaldeLix.Internal
{
    public class WSUtils
    {
        #region Enumerations

        public enum Server
        {
            ProductionServer = 0,
            StagingServer = 1,
            DevelopmentServer = 2
        }

        #endregion
    }
}
