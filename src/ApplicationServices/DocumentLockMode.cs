/*
 * Lock modes stored as plain ints without [Flags]; ProtectedAutoWrite (20) has the 4 bit set, so a
 * bitwise Write test also matches it.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public enum DocumentLockMode
    {
        
        None = 0,
        AutoWrite = 1,
        NotLocked = 2,
        Write = 4,
        ProtectedAutoWrite = 20,
        Read = 32,
        ExclusiveWrite = 64
    }
}
