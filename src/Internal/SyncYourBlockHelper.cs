/*
 * Declares an empty public class with no members or state.
 */
namespace EvnoTec.ZaldeLix.Internal
{
    public class SyncYourBlockHelper
    {
    }
}
