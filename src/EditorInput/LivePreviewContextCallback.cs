/*
 * Callback that receives a context name and an untyped value that the handler must cast.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public delegate void LivePreviewContextCallback(string contextName, object contextVal);
}
