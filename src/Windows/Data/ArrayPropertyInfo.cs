namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// The array contextual tab.
    /// </summary>
    public class ArrayPropertyInfo : PropertyInfoBase
    {
        private bool mbNeedUpdateArrayTab;

        /// <summary>
        /// The host asks for the array tab to be refreshed (the selected array changed).
        /// </summary>
        public void setNeedUpdateArrayTab(bool value)
        {
            mbNeedUpdateArrayTab = value;
            if (value)
            {
                OnPropertyChanged(null);
            }
        }
    }
}
