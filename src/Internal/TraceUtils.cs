/*
 * Declares an empty class whose only member is a public parameterless constructor.
 */
namespace EvnoTec.ZaldeLix.Internal
{
    public class TraceUtils
    {
        public TraceUtils()
        {

        }
    }
}
