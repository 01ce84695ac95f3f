/*
 * Returns a string from the ribbon control library, or an empty string when no library is set or
 * the id is null or empty.
 */
using System.Resources;

namespace EvnoTec.ZaldeLix.Runtime
{
    partial class SupportResourceUtil
    {
        public SupportResourceUtil() { }

        protected static IResource mResRibbonCtrlResDll = null;

        public static string GetString(string sResId)
        {
            if (null != ResRibbonCtrlResDll)
            {
                if (!string.IsNullOrEmpty(sResId))
                {
                    return ResRibbonCtrlResDll.getResourceString(sResId);
                }
            }

            return "";
        }
    }
}
