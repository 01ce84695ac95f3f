// Stand-in for the host's drawing database: multiline text, its contents with the MText format codes
// (\P for a new paragraph).
using System;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class MText : Entity
    {
        /// <summary>
        /// A new MText, not in a database, with empty contents.
        /// </summary>
        public unsafe MText()
            : base((IntPtr)ZcDbMText.create(), true)
        {
        }

        protected internal MText(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        private unsafe ZcDbMText* Native
        {
            get { return (ZcDbMText*)UnmanagedObject.ToPointer(); }
        }

        public unsafe string Contents
        {
            get { return Native->contents(); }
            set { Native->setContents(value); }
        }
    }
}
