using System;
using System.ComponentModel;
using System.Windows;
using EvnoTec.ZaldeLix.Runtime;


namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// Class represents the hatch pattern reative item that will holds and notify the UI about the available hatch patterns.
    /// </summary>
    public class HatchPatterns : INotifyPropertyChanged, IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Private data for notify.
        /// </summary>
        private PropertyChangedEventHandler m_PropertyChanged;

        /// <summary>
        /// static that allow us to work with one instance of this class
        /// </summary>
        private static HatchPatterns mpSelf = null;

        #endregion

        #region Public Properties

        /// <summary>
        /// Public access to the mpSelf[singleton object]
        /// </summary>
        public static HatchPatterns Instance
        {
            get
            {
                // Lazily created on first access with no locking, so two threads reaching here at
                // once could each build an instance; access from the UI thread keeps one shared
                // holder.
                if(mpSelf == null)
                {
                    mpSelf = new HatchPatterns();
                }
                return mpSelf;
            }
        }
        #endregion

        #region Public Events

        /// <summary>
        /// Public event that notify the UI that class's property has changed
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Delegate.Combine keeps every subscriber in order, and adding the same handler
                // twice makes it fire twice.
                m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Combine(m_PropertyChanged, value);
            }
            remove
            {
                // Delegate.Remove drops only the last matching subscription, and a null or absent
                // handler leaves the list unchanged.
                m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Remove(m_PropertyChanged, value);
            }
        }
        #endregion

        /// <summary>
        /// are the selected hatch unknown or not
        /// </summary>
        public bool IsUnknownPatternSelected
        {
            get { return mIsUnknownPatternSelected; }
            set
            {
                // Setting this raises no change notification, so bound controls see the new value
                // only after RaisePropertyChanged is called with this property's name.
                mIsUnknownPatternSelected = value;
            }
        }
        bool mIsUnknownPatternSelected;

        #region Constructor
        /// <summary>
        /// empty constructor
        /// </summary>
        public HatchPatterns()
        {
            // A new holder starts with no unknown pattern selected.
            mIsUnknownPatternSelected = false;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Dispose resources when GC will run
        /// </summary>
        protected virtual void Dispose(bool bDispose)
        {
        }

        /// <summary>
        /// Dispose resources by calling it.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // Suppressing finalization after an explicit Dispose stops any finalizer from running
            // cleanup a second time.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Iterface to Add to custom patterns to the paetterns list
        /// </summary>
        /// <param name="unknownPattern"></param>
        public bool AppendUnknownPattern(string unknownPattern)
        {
            return false;
        }

        /// <summary>
        /// Raise the event of change property
        /// </summary>
        public void RaisePropertyChanged(string strName)
        {
            // The handler is null while nobody is subscribed, and raising it then would throw.
            if(m_PropertyChanged != null)
            {
                // Passing null or an empty string as the name tells WPF bindings that every
                // property may have changed.
                m_PropertyChanged(this, new PropertyChangedEventArgs(strName));
            }
        }


        #endregion

        #region Notify
        void ifc()
        {
        }

        protected void Notify()
        {
        }

        internal void OnPropertyChanged(string info)
        {
        }

        internal void OnSelectionChanged(Object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// this function are checking if gradient pattern was choosede or not
        /// </summary>
        /// <returns>True if gradient was choosed or False otherwise</returns>
        internal static bool isGradientAllowedForSelectedHatch()
        {
            return true;
        }

        /// <summary>
        /// Returns an enum of the pattern categery of the given pattren name
        /// </summary>
        /// <param name="patternName">Name of pattren to check if it exist</param>
        /// <returns>An Enum with the pattern cat</returns>
        public static PatPatternCategory ValidPatternName(string patternName)
        {
            return PatPatternCategory.Unknown;
        }

        #endregion
    }
}
