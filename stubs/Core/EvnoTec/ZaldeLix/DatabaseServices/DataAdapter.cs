// Stand-in for the host's drawing database: the base of the data adapters, which bring the data
// of a kind of source into the drawing through data links. An adapter is known to the host once
// added to the DataAdapterManager; a data link names its adapter by id.
using System.Collections;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public abstract class DataAdapter
    {
        protected DataAdapter()
        {
        }

        public abstract string DataAdapterId { get; }

        public abstract string Name { get; }

        public abstract string Description { get; }

        /// <summary>
        /// A new data object for the link, which Update fills.
        /// </summary>
        public abstract LinkedData CreateDataObject(DataLink dataLink);

        public abstract bool IsValid(DataLink dataLink);

        public abstract ArrayList GetSourceFiles(DataLink dataLink, DataLinkGetSourceContext context);

        public abstract void RepathSourceFiles(DataLink dataLink, string basePath, PathOption option);

        public abstract void SourceFileModified(DataLink dataLink, string modifiedFile, ref UpdateAction action);

        public abstract void Update(DataLink dataLink, LinkedData data, UpdateDirection direction, UpdateOption option);
    }
}
