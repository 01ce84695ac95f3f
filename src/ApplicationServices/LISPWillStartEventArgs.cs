/*
 * Hands handlers one string, FirstLine, for the LISP start event. The internal constructor sets
 * it, and it is never changed.
 */
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public sealed class LispWillStartEventArgs : EventArgs
    {
        private String mFrstLine;

        internal LispWillStartEventArgs ( String frstLine )
        {
            mFrstLine = frstLine;
        }

        public String FirstLine
        {
            get
            {
                return mFrstLine;
            }
        }
    }
}
