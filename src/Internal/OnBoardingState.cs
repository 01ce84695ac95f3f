/*
 * Onboarding step context values, plus delegates that query and set onboarding completion.
 */
using System.Runtime.CompilerServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    /// 当前新手引导的step
    /// </summary>
    public enum OnBoardingStateContextEnum
    { 
        kRecent,
        kFavorites
    }

    public delegate bool getOnBoardingCompletedHandler();

    public delegate void setOnBoardingCompletedHandler();
}
