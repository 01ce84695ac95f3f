/*
 * Event data with no values; only code with internal access can construct it.
 */
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public sealed class CheckingOutEventArgs : EventArgs
    {
        internal CheckingOutEventArgs()
        {
        }
    }
}
