/*
 * Event data holding a list of file names, created empty by the constructor and emptied again by
 * reset, plus a public Yes or No Response field.
 */
using System;
using System.Collections.Generic;
namespace EvnoTec.ZaldeLix.DataExtraction
{
        public  class DxErrorEventArgs : EventArgs
        {
            public enum ErrorResponse { Yes, No };
            public DxErrorEventArgs()
            {
                Filenames = new List<string>();
                reset();
            }

            public void reset()
            {
                Filenames.Clear();
            }
            public List<string> Filenames;
            public DxErrorEventArgs.ErrorResponse Response;
        };
}
