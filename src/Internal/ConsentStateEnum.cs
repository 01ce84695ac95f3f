/*
 * Consent states, plus delegates that read a status by an int consent type and write an int
 * status.
 */
using System.Runtime.CompilerServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal
{
    public enum ConsentStateEnum
    {
        kUnspecified,
        kGranted,
        kRevoked,
        kRevokePending
    }

    public delegate int getConsentStatusHandler(int consentType);

    public delegate void setConsentStatusHandler(int status);
}
