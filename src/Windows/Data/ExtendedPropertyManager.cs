/*
 * Lets outside handlers supply property descriptors on request. Each call to
 * TryGetExtendedProperty builds one args object naming the property, the data item and its type,
 * and passes it to every subscribed handler. A handler answers by setting PropertyDesc, and
 * whatever that holds after all handlers have run is returned.
 */
using System;
using System.ComponentModel;

namespace EvnoTec.ZaldeLix.Windows.Data
{
	public sealed class ExtendedPropertyEventArgs : EventArgs
	{
		private PropertyDescriptor m_pd;

		private string m_propName;

		private ICustomTypeDescriptor m_dataItem;

		private string m_dataItemType;

		public string DataItemType => m_dataItemType;

		public ICustomTypeDescriptor DataItem => m_dataItem;

		public string PropertyName => m_propName;

		public PropertyDescriptor PropertyDesc
		{
			get
			{
				return m_pd;
			}
			set
			{
				m_pd = value;
			}
		}

		public ExtendedPropertyEventArgs(string propertyName, ICustomTypeDescriptor dataItem, string dataItemType)
		{
			// Starts unset, so if no handler answers, the lookup yields null.
			m_pd = null;
			m_propName = propertyName;
			m_dataItem = dataItem;
			m_dataItemType = dataItemType;
		}
	}
	public class ExtendedPropertyManager
	{
		private static ExtendedPropertyEventHandler m_pExtendedPropertyEvent;

		public static event ExtendedPropertyEventHandler RegisterExtendedProperty
		{
			add
			{
				m_pExtendedPropertyEvent = (ExtendedPropertyEventHandler)System.Delegate.Combine((System.Delegate)m_pExtendedPropertyEvent, (System.Delegate)value);
			}
			remove
			{
				m_pExtendedPropertyEvent = (ExtendedPropertyEventHandler)System.Delegate.Remove((System.Delegate)m_pExtendedPropertyEvent, (System.Delegate)value);
			}
		}

		public static PropertyDescriptor TryGetExtendedProperty(string propertyName, ICustomTypeDescriptor dataItem, string dataItemType)
		{
			if (m_pExtendedPropertyEvent != null)
			{
				ExtendedPropertyEventArgs extendedPropertyEventArgs = new ExtendedPropertyEventArgs(propertyName, dataItem, dataItemType);
				// All handlers share one args object, so a later handler can overwrite an earlier
				// one's descriptor; the sender is null because the manager is static.
				m_pExtendedPropertyEvent(null, extendedPropertyEventArgs);
				return extendedPropertyEventArgs.PropertyDesc;
			}
			return null;
		}
	}
}
