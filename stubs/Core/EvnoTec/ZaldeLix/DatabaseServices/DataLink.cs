// Stand-in for the host's drawing database: a data link, kept in the drawing: it names a data
// adapter (by id) and a source (the connection string the adapter understands), and holds the
// data of its last update, which the cells linked to it show.
using System.Collections;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class DataLink : DBObject
    {
        private string m_name = "";
        private string m_description = "";
        private string m_toolTip = "";
        private string m_dataAdapterId = "";
        private string m_connectionString = "";
        private int m_updateOption;
        private LinkedData m_data;

        public DataLink()
        {
        }

        public string Name
        {
            get { return m_name; }
            set
            {
                AssertWriteEnabled();
                m_name = value ?? "";
            }
        }

        public string Description
        {
            get { return m_description; }
            set
            {
                AssertWriteEnabled();
                m_description = value ?? "";
            }
        }

        public string ToolTip
        {
            get { return m_toolTip; }
            set
            {
                AssertWriteEnabled();
                m_toolTip = value ?? "";
            }
        }

        public string DataAdapterId
        {
            get { return m_dataAdapterId; }
            set
            {
                AssertWriteEnabled();
                m_dataAdapterId = value ?? "";
            }
        }

        public string ConnectionString
        {
            get { return m_connectionString; }
            set
            {
                AssertWriteEnabled();
                m_connectionString = value ?? "";
            }
        }

        public int UpdateOption
        {
            get { return m_updateOption; }
            set
            {
                AssertWriteEnabled();
                m_updateOption = value;
            }
        }

        /// <summary>
        /// The link's adapter is known to the host and finds the link's source.
        /// </summary>
        public bool IsValid
        {
            get
            {
                DataAdapter adapter = DataAdapterManager.GetDataAdapter(m_dataAdapterId);
                return adapter != null && adapter.IsValid(this);
            }
        }

        /// <summary>
        /// The data of the last update; null before the first.
        /// </summary>
        public LinkedData LinkedData
        {
            get { return m_data; }
        }

        public ArrayList GetSourceFiles(DataLinkGetSourceContext context)
        {
            return Adapter().GetSourceFiles(this, context);
        }

        public void RepathSourceFiles(string basePath, PathOption option)
        {
            Adapter().RepathSourceFiles(this, basePath, option);
        }

        /// <summary>
        /// Has the adapter bring the source's data into the link (a new data object the first
        /// time); the link must be open for write.
        /// </summary>
        public void Update(UpdateDirection direction, UpdateOption option)
        {
            AssertWriteEnabled();
            DataAdapter adapter = Adapter();
            LinkedData data = m_data ?? adapter.CreateDataObject(this);
            if (data == null)
            {
                throw new Runtime.Exception(ErrorStatus.InvalidInput, "The adapter made no data for the link");
            }
            adapter.Update(this, data, direction, option);
            m_data = data;
        }

        internal override string DxfName
        {
            get { return "DATALINK"; }
        }

        private DataAdapter Adapter()
        {
            DataAdapter adapter = DataAdapterManager.GetDataAdapter(m_dataAdapterId);
            if (adapter == null)
            {
                throw new Runtime.Exception(ErrorStatus.NotApplicable, "No data adapter \"" + m_dataAdapterId + "\"");
            }
            return adapter;
        }
    }
}
