/*
 * Disposable wrapper tied to ZcApAutoCompleteList with two constructor shapes; both bodies and
 * DeleteUnmanagedObject are empty, so nothing native is created or freed here.
 */
using EvnoTec.ZaldeLix.Runtime;
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    [Wrapper("ZcApAutoCompleteList")]
    public sealed class AutoCompleteList : DisposableWrapper 
    {
        /// <summary>
        /// The abort flag is marshalled as a one-byte value (I1) rather than a four-byte BOOL.
        /// </summary>
        public AutoCompleteList(string prefix, string parsedSearch, int cmdFlags, CommandCompletionType searchType, [MarshalAsAttribute(UnmanagedType.I1)] bool abortIfMultipleMatchsFound)
        {}
        public AutoCompleteList(string rawSearch, CommandCompletionType searchType)
        {}
        protected sealed override void DeleteUnmanagedObject()
        {
        }
    }
}
