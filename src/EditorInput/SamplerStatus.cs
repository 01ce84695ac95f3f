/*
 * Drag sampler results where OK is 0, so a default value reads as OK.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public enum SamplerStatus
    {
        OK = 0,
        NoChange = 1,
        Cancel = 2
    }
}
