// Stand-in for the host's drawing database: one dimension that a jig shows while dragging, and
// whether the user may type its value.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public sealed class DynamicDimensionData
    {
        public DynamicDimensionData(Entity dimension, bool editable, bool focal)
        {
            Dimension = dimension;
            Editable = editable;
            Focal = focal;
        }

        public Entity Dimension { get; }
        public bool Editable { get; set; }
        public bool Focal { get; set; }
        public bool Hidden { get; set; }
    }
}
