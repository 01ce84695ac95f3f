/*
 * Parameterless void callback that passes no data to or from the handler.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public delegate void LivePreviewCallback();
}
