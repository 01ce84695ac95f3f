// Stand-in for the host's Geometry library: a list of integers, such as viewport numbers.
using System.Collections.Generic;

namespace EvnoTec.ZaldeLix.Geometry
{
    public class IntegerCollection : List<int>
    {
        public IntegerCollection()
        {
        }

        public IntegerCollection(int[] values)
            : base(values)
        {
        }
    }
}
