using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	/// <summary>
	/// Makes the data extraction data adapter known to the host, so that data links whose adapter
	/// id is EvnoTec.ZaldeLix.DataExtraction.DxDataLinkAdapter are updated from their .dxe file.
	/// </summary>
	public class DxDataLinkAdapterProvider
	{
		private DxDataAdapter m_adapter;

		public DxDataLinkAdapterProvider()
		{
		}

		public DxDataAdapter Adapter
		{
			get { return m_adapter; }
		}

		public void Register()
		{
			if (null == m_adapter)
			{
				m_adapter = new DxDataAdapter();
				DataAdapterManager.AddDataAdapter(m_adapter);
			}
		}

		public void Unregister()
		{
			if (null != m_adapter)
			{
				DataAdapterManager.RemoveDataAdapter(m_adapter);
				m_adapter = null;
			}
		}
	}
}
