using System;
using System.Collections.Generic;
using System.ComponentModel;
using EvnoTec.ZaldeLix.ApplicationServices;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// The system variables the ribbon binds to, by name (SystemVariables["CLAYER"].Value). Each
    /// variable is made on first use and hears when the host changes it.
    /// </summary>
    public sealed class SystemVariables : ILookup<SystemVariable>, INotifyPropertyChanged
    {
        private readonly Dictionary<string, SystemVariable> mItems = new Dictionary<string, SystemVariable>(StringComparer.OrdinalIgnoreCase);

        public SystemVariables()
        {
            EvnoTec.ZaldeLix.ApplicationServices.Core.Application.SystemVariableChanged += OnSystemVariableChanged;
        }

        public SystemVariable this[string key]
        {
            get
            {
                if (string.IsNullOrEmpty(key))
                    return null;
                SystemVariable variable;
                if (!mItems.TryGetValue(key, out variable))
                {
                    variable = new SystemVariable(key.ToUpperInvariant());
                    mItems.Add(key, variable);
                }
                return variable;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Only the variables a binding has asked for are told (the update engine hears every
        /// change itself).
        /// </summary>
        private void OnSystemVariableChanged(object sender, SystemVariableChangedEventArgs e)
        {
            SystemVariable variable;
            if (mItems.TryGetValue(e.Name, out variable))
            {
                variable.OnValueChanged(variable.Value);
            }
        }
    }
}
