using EvnoTec.ZaldeLix.Runtime;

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
	}
}
