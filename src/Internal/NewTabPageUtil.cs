/*
 * Declares a public class with only a public parameterless constructor.
 */
namespace EvnoTec.ZaldeLix.Internal
{
    public class NewTabPageUtil
    {
        public NewTabPageUtil()
        { }
    }
}
