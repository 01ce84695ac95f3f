/*
 * Declares a class whose only constructor is private, so outside code cannot instantiate it.
 */
namespace EvnoTec.ZaldeLix.Internal
{
    public class MgdZcViewTransitions
    {
        private MgdZcViewTransitions()
        { }
    }
}
