/*
 * kForBothActivityAndMetadata (3) is kForActivity | kForMetaData, that is 1 | 2.
 */
namespace EvnoTec.ZaldeLix.Internal
{
    public enum LocalServerUsage
    {
        kDisabled = 0,
        kForActivity = 1,
        kForMetaData = 2,
        kForBothActivityAndMetadata = 3
    }
}
