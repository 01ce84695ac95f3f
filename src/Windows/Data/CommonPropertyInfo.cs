namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// The layer, linetype, lineweight, plot-style and layer-state combos of the Home tab.
    /// </summary>
    public class CommonPropertyInfo : PropertyInfoBase
    {
        public DataItemCollection CreateCollection(string id)
        {
            return CreateDocCollection(id);
        }

        /// <summary>
        /// Set when a document is first activated, so that its combos are built afresh.
        /// </summary>
        public bool OpenCommand { get; set; }

        private bool mbNeedUpdateLayerCombo;

        /// <summary>
        /// The host asks for the layer combo to be rebuilt (the layer table or the current layer changed).
        /// </summary>
        public void SetNeedUpdateLayerCombo(bool value)
        {
            mbNeedUpdateLayerCombo = value;
            if (value)
            {
                DocDataItemCollection layers = RibbonUpdataEngine.UIBindings.Collections.Layers as DocDataItemCollection;
                if (layers != null)
                {
                    layers.Refresh();
                }
                OnPropertyChanged("Layers");
            }
        }
    }
}
