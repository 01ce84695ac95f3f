namespace EvnoTec.ZaldeLix.Publishing
{
    using Runtime;
    using System.Security.Permissions;

    /// <summary>
    /// Publish event hookup, tied to the module file named below.
    /// </summary>
    internal class PublishEventConnection : DeferredEventConnection
    {
        unsafe MgPublishReactor* m_pPublishReactor;

        unsafe public PublishEventConnection(MgPublishReactor* pPublishReactor) {
            // Must be a bare file name, because the manager compares it with Path.GetFileName of
            // each module that loads.
            ModuleName = @"ZcPublish.crx";
            m_pPublishReactor = pPublishReactor;
        }

        /// <summary>
        /// Registers the publish reactor with the host's publish reactor manager once the module
        /// is loaded.
        /// </summary>
        public override unsafe void ConnectToEventSource() {
            Module1.zcplPublishReactorMgrPtr()->addReactor((ZcPublishReactor*)m_pPublishReactor);
        }

        public override unsafe void DisconnectFromEventSource() {
            Module1.zcplPublishReactorMgrPtr()->removeReactor((ZcPublishReactor*)m_pPublishReactor);
        }
    }
}
