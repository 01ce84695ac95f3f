/*
 * Base for event hookups tied to a named module. Init registers with the shared manager, which
 * calls ConnectToEventSource now or once the module loads. Term asks the manager to drop or
 * disconnect the hookup. ModuleName must be set before Init, because the manager keys on it.
 */
namespace EvnoTec.ZaldeLix.Runtime
{
    internal abstract class DeferredEventConnection : IEventSourceConnection
    {
        private string m_moduleName;

        protected DeferredEventConnection(string moduleName) {
            m_moduleName = moduleName;
        }

        public DeferredEventConnection() {
        }

        public abstract void ConnectToEventSource();
        public abstract void DisconnectFromEventSource();
        public virtual void Init() {
            DeferredEventManager.EventsManager.AddConnection(this);
        }

        public virtual void Term() {
            DeferredEventManager.EventsManager.RemoveConnection(this);
        }

        public virtual string ModuleName {
            get {
                return m_moduleName;
            }
            set {
                m_moduleName = value;
            }
        }
    }
}
