namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// The view combos: named views, UCSs, visual styles and viewports.
    /// </summary>
    public class ViewPropertyInfo : PropertyInfoBase
    {
        public DataItemCollection CreateCollection(string id)
        {
            return CreateDocCollection(id);
        }

        private int miSectionBoxStatus;
        private bool mbSectionPlaneStatus;
        private bool mbSectionAdjustStatus;

        /// <summary>
        /// The host reports the render tab's section tools (the section box, whether a section
        /// plane is on and whether it can be adjusted); the bindings re-read the tab.
        /// </summary>
        public void updateRenderSectionRibbonStatus(int iBoxStatus, bool bPlaneStatus, bool bAdjustStatus)
        {
            miSectionBoxStatus = iBoxStatus;
            mbSectionPlaneStatus = bPlaneStatus;
            mbSectionAdjustStatus = bAdjustStatus;
            OnPropertyChanged(null);
        }
    }
}
