/*
 * Puts one value source behind a single Value property that can be read, written and watched. The
 * source is either a SystemVariable, or a PropertyDescriptor applied to a source object. Each
 * constructor subscribes to its source's PropertyChanged. OnSourceChanged then raises a change of
 * the watched name, or of all properties, as a change of Value. Value tries the variable first, so
 * the descriptor is used only when the second constructor built the object.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// The values behind a bound property: a system variable's value, or a property of the
    /// objects a binding source stands for. Reads give the current value, writes set it.
    /// </summary>
    public sealed class TrueValues : INotifyPropertyChanged
    {
        private readonly SystemVariable mVariable;
        private readonly PropertyDescriptor mDescriptor;
        private readonly INotifyPropertyChanged mSource;
        private readonly string mName;

        public TrueValues(SystemVariable variable)
        {
            mVariable = variable;
            // OnSourceChanged matches the variable's change events against this name.
            mName = "Value";
            mVariable.PropertyChanged += OnSourceChanged;
        }

        public TrueValues(PropertyDescriptor descriptor, INotifyPropertyChanged source, string name)
        {
            mDescriptor = descriptor;
            mSource = source;
            mName = name;
            // With a null source nothing is subscribed, so this object never raises
            // PropertyChanged, though reads and writes still go through the descriptor.
            if (source != null)
            {
                source.PropertyChanged += OnSourceChanged;
            }
        }

        public object Value
        {
            get
            {
                if (mVariable != null)
                    return mVariable.Value;
                // A null descriptor with no variable makes reads give null, and the setter below
                // then drops writes.
                return mDescriptor == null ? null : mDescriptor.GetValue(mSource);
            }
            set
            {
                if (mVariable != null)
                    mVariable.Value = value;
                else if (mDescriptor != null)
                    mDescriptor.SetValue(mSource, value);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnSourceChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null name means that all properties changed, so it is passed on too. For example,
            // with mName "Height", a change named "Width" is ignored, while "Height" or null
            // raises Value.
            if (e.PropertyName == null || e.PropertyName == mName)
            {
                // The delegate is copied first, so a handler removed between the check and the
                // call cannot leave a null to invoke.
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    // The event is always named Value, whatever name the source used, because
                    // Value is this object's only property.
                    handler(this, new PropertyChangedEventArgs("Value"));
                }
            }
        }
    }
}
