// Stand-in for the host's drawing database: the data adapters the host knows, by id.
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public static class DataAdapterManager
    {
        private static readonly Dictionary<string, DataAdapter> s_adapters = new Dictionary<string, DataAdapter>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// An adapter with the same id is replaced.
        /// </summary>
        public static void AddDataAdapter(DataAdapter adapter)
        {
            if (adapter == null)
            {
                throw new Runtime.Exception(ErrorStatus.InvalidInput);
            }
            s_adapters[adapter.DataAdapterId] = adapter;
        }

        public static void RemoveDataAdapter(DataAdapter adapter)
        {
            DataAdapter known;
            if (adapter != null && s_adapters.TryGetValue(adapter.DataAdapterId, out known) && known == adapter)
            {
                s_adapters.Remove(adapter.DataAdapterId);
            }
        }

        /// <summary>
        /// Null for an id no adapter has.
        /// </summary>
        public static DataAdapter GetDataAdapter(string dataAdapterId)
        {
            DataAdapter adapter;
            return dataAdapterId != null && s_adapters.TryGetValue(dataAdapterId, out adapter) ? adapter : null;
        }
    }
}
