/*
 * Event data carrying one graphics system view. The public constructor leaves View null, and the
 * internal one sets it.
 */
using System;
namespace EvnoTec.ZaldeLix.GraphicsSystem
{
    public class ViewEventArgs : EventArgs
    {
        private View mGSView = null;
        public ViewEventArgs()
        {
        }
        internal ViewEventArgs(View view)
        {
            mGSView = view;
        }
        public View View
        {
            get {
                return mGSView;
            }
        }
    }
}
