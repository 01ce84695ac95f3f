/*
 * Carries one boolean, the new activation value, from the internal constructor to handlers through
 * the read-only NewValue property.
 */
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public sealed class DocumentActivationChangedEventArgs : EventArgs
    {
        private bool mbNewVal;

        internal DocumentActivationChangedEventArgs ( bool bNewVal )
        {
            mbNewVal = bNewVal;
        }

        public bool NewValue
        {
            get
            {
                return mbNewVal;
            }
        }
    }
}
