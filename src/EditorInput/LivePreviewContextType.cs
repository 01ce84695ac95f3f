/*
 * Two preview states, where EndPreview = 0 is also the default value.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public enum LivePreviewContextType
    {
        
        EndPreview = 0,
        UpdatePreview = 1
    }
}
