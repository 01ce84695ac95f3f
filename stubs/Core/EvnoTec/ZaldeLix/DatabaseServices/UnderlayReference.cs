// Stand-in for the host's drawing database: an underlay (DWF, PDF or DGN sheet attached to the
// drawing) with the display settings the ribbon's underlay tab edits.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public abstract class UnderlayReference : Entity
    {
        public int Contrast { get; set; } = 20;
        public int Fade { get; set; } = 25;
        public bool IsOn { get; set; } = true;
        public bool Monochrome { get; set; }
    }
}
