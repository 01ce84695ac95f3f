// Stand-in for the host's drawing database: the value the user typed into one dynamic dimension of
// a jig.
using System;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public sealed class DynamicDimensionChangedEventArgs : EventArgs
    {
        public DynamicDimensionChangedEventArgs(int index, object value)
        {
            Index = index;
            Value = value;
        }

        /// <summary>
        /// The position of the dimension in the collection the jig returned.
        /// </summary>
        public int Index { get; }
        public object Value { get; }
    }
}
