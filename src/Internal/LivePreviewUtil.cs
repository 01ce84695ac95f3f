/*
 * Keeps one shared preview context provider in a static field. The setter replaces it and returns
 * the stored value, and the property reads it back, null until a provider is set.
 */
using System.Windows;


namespace EvnoTec.ZaldeLix.Internal
{
    public class LivePreviewUtil
    {
        static private IPreviewContextProvider mPreviewContextProvider = null;
        static public IPreviewContextProvider PreviewContextProvider => mPreviewContextProvider;

        static public IPreviewContextProvider SetPreviewContextProvider(IPreviewContextProvider provider)
        {
            mPreviewContextProvider = provider;
            return mPreviewContextProvider;
        }
    }
}
