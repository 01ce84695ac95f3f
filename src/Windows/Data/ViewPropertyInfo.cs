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
        /// The native side reports the live section's state (its box, plane and adjust buttons);
        /// the render panel's bindings read it again.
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
