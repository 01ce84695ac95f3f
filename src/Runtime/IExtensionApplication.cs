using System;

namespace EvnoTec.ZaldeLix.Runtime
{
    /// <summary>
    /// Implemented by a plug-in that needs to run code when it is loaded and when the host quits.
    /// </summary>
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }
}
