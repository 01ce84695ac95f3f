/*
 * Passes text typed during a selection to a handler and collects the handler's answer: objects to
 * add, or an error message instead. The two answers exclude each other. Once one of them holds a
 * non-null value, calling the method for the other throws InvalidOperationException.
 */
using System;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.DatabaseServices;
namespace EvnoTec.ZaldeLix.EditorInput
{
    public sealed class SelectionTextInputEventArgs : EventArgs
    {
	    ObjectId[] mObjIds = null;
	    string mStrInput;
	    string mMessage = null;
	    internal unsafe SelectionTextInputEventArgs(char *pChr)
        {
            // Copies the input from a null-terminated native character buffer, so Input stays
            // valid after the buffer goes away.
            mStrInput = new string(pChr);
        }
        public void AddObjects(ObjectId[] ids)
        {
            // Only a non-null message blocks adding objects; SetErrorMessage(null) leaves
            // AddObjects allowed.
            if (mMessage != null)
            {
                throw new InvalidOperationException();
            }
            mObjIds = ids;
        }
	    public void SetErrorMessage(string errorMessage)
        {
            // Likewise, only a non-null id array blocks setting a message.
            if (mObjIds != null)
            {
                throw new InvalidOperationException();
            }
            mMessage = errorMessage;
        }
	    public string Input
        {
            get {
                return mStrInput;
            }
        }
        /// <summary>
        /// What the handler answered, read by the native selection after the handler returns: the
        /// objects to add, or the message to show instead.
        /// </summary>
        internal ObjectId[] AddedObjects
        {
            get {
                return mObjIds;
            }
        }
        internal string ErrorMessage
        {
            get {
                return mMessage;
            }
        }
    }
}
