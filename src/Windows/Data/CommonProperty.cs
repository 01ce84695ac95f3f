using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.Design;
using EvnoTec.ZaldeLix.Windows.Design;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Runtime.Themes;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>  
    /// A TypeDescriptor PropertyDescriptor which encapsulates  
    /// CommonProperty objects.  
    /// </summary>  
    public unsafe partial class CommonProperty : PropertyDescriptor, ITrueValueAble, IDisposable
    {
        #region Constructors  
        /// <summary>  
        /// This constructor is supplied with a list of property objects and a  
        /// name, returning a new "abstracted" CommonProperty which refers to  
        /// the entire set.  
        /// </summary>  
        private CommonProperty(CommonProperties commonprops,
        List<KeyValuePair<object, PropertyDescriptor>> pairs, string name, EvnoTec.ZaldeLix.Runtime.ZcRxPropertyBase* rxPropBase)
        : base(name, null)
        {
        }
        #endregion

        private void clear()
        {
        }

        #region PropertyDescriptor implementations  
        /// <summary>
        /// Explicit interface member, so it is reachable only through ITrueValueAble; reads and
        /// writes pass through GetValue and SetValue like the descriptor members.
        /// </summary>
        object ITrueValueAble.Value { get { return GetValue(); } set { SetValue(value); } }

        #endregion
        #region Overrides 
        protected virtual void Dispose(bool disposing)
        {
            // Only the public Dispose passes true; a finalizer path passes false and skips clear.
            if (disposing)
                clear();
        }
        #endregion
        #region Dispose
        /// <summary>
        ///Dispose the object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Called after cleanup so that any finalizer, including one a derived class adds, does
            // not run again.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
    /// <summary>  
    /// A TypeDescriptor CustomTypeDescriptor which exposes CommonProperty  
    /// objects for all CommonNotifyPropertyChanged instances stored  
    /// in the wrapped list.  
    /// </summary>  
    #region CommonProperties
    public partial class CommonProperties : ICustomTypeDescriptor, INotifyPropertyChanged, ILookup<CommonProperty>, IDisposable
    {
        #region Constructors
        public CommonProperties()
        {
        }
        #endregion

        private void clear()
        {
        }

        #region Overrides 
        protected virtual void Dispose(bool disposing)
        {
            // Managed state is cleared only on explicit disposal, never from a finalizer.
            if (disposing)
                clear();
        }
        #endregion

        #region Dispose
        /// <summary>
        ///Dispose the object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Skips finalization once Dispose has already released the state.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
    #endregion
}
