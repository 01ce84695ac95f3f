namespace EvnoTec.ZaldeLix.ApplicationServices
{
    /// <summary>
    /// The collection of document-window managers that the native side keeps in a gcroot slot.
    /// </summary>
    internal class DocWindowManagerCollection
    {
    }
}
