/*
 * Bundles an application-context callback with an arbitrary data object in two public fields set
 * by the constructor.
 */
using EvnoTec.ZaldeLix.Runtime;

internal class MgDocCBData
{
    public EvnoTec.ZaldeLix.ApplicationServices.ExecuteInApplicationContextCallback mCB;
    public object mData;

    public MgDocCBData ( EvnoTec.ZaldeLix.ApplicationServices.ExecuteInApplicationContextCallback pCB, object pData )
    {
        mCB = pCB;
        mData = pData;
    }
}
