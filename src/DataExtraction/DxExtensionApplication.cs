/*
 * The assembly attribute makes the host load DxExtensionApplication as an extension application.
 * The explicit interface methods forward to public Initialize and Terminate, which register and
 * unregister the data link adapter provider. They also hold or drop the notification manager and
 * register descriptors.
 */
using EvnoTec.ZaldeLix.Runtime;

[assembly: ExtensionApplication(typeof(EvnoTec.ZaldeLix.DataExtraction.DxExtensionApplication))]

namespace EvnoTec.ZaldeLix.DataExtraction
{
	public partial class DxExtensionApplication : IExtensionApplication
	{
		protected DxDataLinkAdapterProvider m_provider;
		internal DxNotificationManager m_notification;

		void IExtensionApplication.Initialize()
		{
			Initialize();
		}

        void IExtensionApplication.Terminate()
        {
            Terminate();
        }

		/// <summary>
		/// Registers the data link adapter, starts watching documents for outdated extraction
		/// tables, and registers the extraction's property providers and localized names.
		/// </summary>
		public void Initialize()
		{
			// The provider is created only once, so repeated Initialize calls do not register it
			// twice.
			if (null == m_provider)
			{
				m_provider = new DxDataLinkAdapterProvider();
				m_provider.Register();
			}
			m_notification = DxNotificationManager.GetNotificationManager();
			DxDrawingDataExtractor.InitDescriptors();
		}

		public void Terminate()
		{
			if (null != m_provider)
			{
				m_provider.Unregister();
				// Cleared so that a later Initialize creates and registers a fresh provider.
				m_provider = null;
			}
			m_notification = null;
		}
	}
}
