/*
 * Reports the print feature as available: IsPrintStudioAvailable always returns true.
 */
using System;

namespace EvnoTec.ZaldeLix.EditorInput
{
    public class Commands3DPrint
    {
        public bool IsPrintStudioAvailable
        {
            get
            {
                GC.KeepAlive(this);
                return true;
            }
        }
    };
}
