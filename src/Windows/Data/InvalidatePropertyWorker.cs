/*
 * Queues pairs of an item and a property name, then calls InvalidateProperty on each item in the
 * order they were added. Run copies the queue and clears it before making the calls, so a pair
 * added during a call waits for the next Run.
 */
using System.Collections.Generic;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// Collects the properties that need to be re-read and tells their items at once.
    /// </summary>
    internal sealed class InvalidatePropertyWorker
    {
        private readonly List<KeyValuePair<IInvalidateProperty, string>> mPending = new List<KeyValuePair<IInvalidateProperty, string>>();

        public void Add(IInvalidateProperty item, string propertyName)
        {
            // Duplicates are not merged, so a pair added twice is invalidated twice.
            mPending.Add(new KeyValuePair<IInvalidateProperty, string>(item, propertyName));
        }

        public void Run()
        {
            KeyValuePair<IInvalidateProperty, string>[] pending = mPending.ToArray();
            mPending.Clear();
            foreach (KeyValuePair<IInvalidateProperty, string> entry in pending)
            {
                entry.Key.InvalidateProperty(entry.Value);
            }
        }
    }
}
