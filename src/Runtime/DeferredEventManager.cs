/*
 * Process-wide manager that holds event hookups back until their module is loaded. Pending
 * connections sit in a dictionary from module file name to a list. The constructor subscribes to
 * the dynamic linker's module-loaded event, and each load of a listed module connects its pending
 * entries and removes the key. AddConnection connects at once when the module is already loaded
 * and queues otherwise. RemoveConnection dequeues a pending entry, or disconnects and requests an
 * unload when nothing is pending for that module.
 */
namespace EvnoTec.ZaldeLix.Runtime
{
    using System;
    using System.Collections.Generic;
    using System.Security.Permissions;
    using System.IO;

    internal class DeferredEventManager : IDisposable
    {
        private IDictionary<string, IList<DeferredEventConnection>> m_moduleToEvent;
        private static DeferredEventManager ms_singletonInstance = null;


        protected DeferredEventManager() {
            m_moduleToEvent = new Dictionary<string, IList<DeferredEventConnection>>();

            // From here on every module load is checked against the pending map, until Dispose
            // removes this handler.
            ModuleLoadedEventHandler deleg = new ModuleLoadedEventHandler(OnModuleLoad);
            SystemObjects.DynamicLinker.ModuleLoaded += deleg;
        }

        private void DetachFromDynamicLinker() {
            // A new delegate over the same instance method compares equal to the one added in the
            // constructor, so this removal detaches it.
            ModuleLoadedEventHandler deleg = new ModuleLoadedEventHandler(OnModuleLoad);
            SystemObjects.DynamicLinker.ModuleLoaded -= deleg;
        }

#region IDisposable
        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                DetachFromDynamicLinker();
            }
        }
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
#endregion
        
        private void OnModuleLoad(object sender, DynamicLinkerEventArgs args) {            
            // Only the file-name part of the loaded path is used as the key, so ModuleName values
            // must be bare file names, matched case-sensitively by the default comparer.
            string moduleName = Path.GetFileName(args.FileName);

            if (m_moduleToEvent.ContainsKey(moduleName))
            {
                IList<DeferredEventConnection> deferredEventConnections = m_moduleToEvent[moduleName];

                if (null != deferredEventConnections)
                {
                    foreach (DeferredEventConnection connection in deferredEventConnections)
                    {
                        if (null != connection)
                        {     
                            SystemObjects.DynamicLinker.LoadModule(moduleName, false, false);
                            connection.ConnectToEventSource();
                        }
                    }
                    // The whole entry is dropped after connecting, so a later load of the same
                    // module does not connect these again.
                    ModuleToEvent.Remove(moduleName);
                }
            }
        }

        public void AddConnection(DeferredEventConnection deferredEvent) {
            if (null == deferredEvent)
                throw new ArgumentNullException();

            // An already-loaded module is connected right away and not recorded, so a later
            // RemoveConnection for it takes the disconnect path.
            if (SystemObjects.DynamicLinker.IsModuleLoaded(deferredEvent.ModuleName)) {
                SystemObjects.DynamicLinker.LoadModule(deferredEvent.ModuleName, false, false);
                deferredEvent.ConnectToEventSource();
                return;
            }

            IList<DeferredEventConnection> deferredEventConnections;
            if (!ModuleToEvent.ContainsKey(deferredEvent.ModuleName)) {
                deferredEventConnections = new List<DeferredEventConnection>();
                ModuleToEvent.Add(deferredEvent.ModuleName, deferredEventConnections);
            } else {
                deferredEventConnections = ModuleToEvent[deferredEvent.ModuleName];
            }

            // A connection added twice while pending is stored twice and connected twice on load.
            deferredEventConnections.Add(deferredEvent);
        }

        public void RemoveConnection(DeferredEventConnection deferredEvent) {
            if (null == deferredEvent)
                throw new ArgumentNullException();

            // Finding the module key means this connection is still pending, so it is only taken
            // out of the list, and the key goes once the list empties.
            if (ModuleToEvent.ContainsKey(deferredEvent.ModuleName))
            {    
                IList<DeferredEventConnection> deferredEventConnections = ModuleToEvent[deferredEvent.ModuleName];

                if (null == deferredEventConnections)
                    throw new NullReferenceException();

                // A pending module whose list lacks this connection throws ArgumentException
                // instead of falling through to disconnect.
                if (!deferredEventConnections.Contains(deferredEvent))
                    throw new ArgumentException();

                deferredEventConnections.Remove(deferredEvent);

                if (0 == deferredEventConnections.Count)
                {                   
                    ModuleToEvent.Remove(deferredEvent.ModuleName);
                }
            }
            else
            {
                // With no pending entry the connection is treated as already made, so it is
                // disconnected and the module unload is requested.
                deferredEvent.DisconnectFromEventSource();
                SystemObjects.DynamicLinker.UnloadModule(deferredEvent.ModuleName, false);
            }
        }

        public static DeferredEventManager EventsManager {
            get { 

                if (null == ms_singletonInstance)
                    ms_singletonInstance = new DeferredEventManager();
                 
                return ms_singletonInstance;  
            }
        }

        static DeferredEventManager SingletonInstance
        {
            get {
                return ms_singletonInstance;
            }

            set {
                ms_singletonInstance = value;
            }
        }

        private IDictionary<string, IList<DeferredEventConnection>> ModuleToEvent
        {
            get {
                return m_moduleToEvent;
            }
            
            set {
                m_moduleToEvent = value;
            }
        }

    }
}
