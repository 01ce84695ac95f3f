// Stand-in for the host's ComponentModel library: the base of the properties added through the
// TypeManager: a property of components of type TComponent whose values are of type TProperty.
// Values are read and written by the derived class.
using System;
using System.ComponentModel;

namespace EvnoTec.ZaldeLix.ComponentModel
{
    public abstract class PropertyDescriptorBase<TComponent, TProperty> : PropertyDescriptor
    {
        protected PropertyDescriptorBase(string name, Attribute[] attributes)
            : base(name, attributes)
        {
        }

        public override Type ComponentType
        {
            get { return typeof(TComponent); }
        }

        public override Type PropertyType
        {
            get { return typeof(TProperty); }
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }
}
