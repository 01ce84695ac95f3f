/*
 * Declares an empty class with just a public parameterless constructor.
 */
namespace EvnoTec.ZaldeLix.Internal
{
    public class UnmanagedResource
    {
        public UnmanagedResource ()
        {

        }
    }
}
