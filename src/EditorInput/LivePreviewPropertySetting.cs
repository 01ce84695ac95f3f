/*
 * A live-preview action that applies one property change when executed: it sets the given
 * component's property to a value fixed at construction, through the property descriptor's
 * SetValue.
 */
using System.ComponentModel;
using EvnoTec.ZaldeLix.Runtime;
namespace EvnoTec.ZaldeLix.EditorInput
{
    public sealed class LivePreviewPropertySetting : LivePreviewActionBase
    {
        PropertyDescriptor m_prop;
        object m_component;
        object m_value;
        public LivePreviewPropertySetting(PropertyDescriptor prop, object component, object value)
        {
            m_prop = prop;
            m_component = component;
            m_value = value;
        }
        public sealed override void Execute()
        {
            m_prop.SetValue(m_component, m_value);
        }
    }
}
