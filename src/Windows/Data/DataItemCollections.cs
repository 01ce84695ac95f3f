/*
 * Keeps a lazily filled cache of named DataItemCollection objects, plus one Selection, for the
 * palette host. Every named property goes through the string indexer. The indexer returns the
 * cached collection or, on the first request, builds one with CreateCollection and stores it.
 * CreateCollection sends each known name to one of the BindingInfo property groups, which it
 * reaches through RibbonUpdataEngine.UIBindings. Any other name gets a new empty
 * DataItemCollection. That fallback is cached too, so an unknown key yields an empty collection
 * rather than null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Colors;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// 包含右侧选项板(Ribbon界面最右一个选项)宿主对象数据的集合，可管理左侧属性界面数据集合
    /// 属性窗口指的是右侧宿主下部的选项面板(包含编辑框,下拉列表框,图标下拉列表框,颜色下拉列表框,等编辑器)对象数据的集合，
    /// 并提供了各种方式的属性访问接口
    /// </summary>
    public sealed class DataItemCollections : ILookup<DataItemCollection>, IDisposable
    {
        #region fields

        /// <summary>
        /// Cache keyed by the exact, case-sensitive collection name. An entry is added only the
        /// first time its key is requested.
        /// </summary>
        private Dictionary<string, DataItemCollection> mItems;

        /// <summary>
        /// Created once in the constructor and returned unchanged by the Selection property, so
        /// every caller shares this one instance.
        /// </summary>
        private Selection mSelection;

        #endregion

        #region override functions

        void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        #endregion

        #region constructor

        public DataItemCollections()
        {
            mItems = new Dictionary<string, DataItemCollection>();
            mSelection = new Selection();
        }

        #endregion


        /// <summary>
        /// 索引 DataItemCollection 访问存储的属性数据集合
        /// </summary>
        /// <returns>DataItemCollection</returns>
        public DataItemCollection this[string key]
        {
            get
            {
                DataItemCollection val = null;
                // A null key cannot be a Dictionary key, so the indexer returns null before the
                // lookup.
                if (key == null)
                    return null;

                // On a cache hit, the same instance is returned on every later call.
                if (mItems.TryGetValue(key, out val))
                    return val;

                // Only a non-null result is cached. If a binding group returns null, the next
                // request for that key tries to build it again.
                val = CreateCollection(key);
                if (val != null)
                {
                    mItems.Add(key, val);
                }
                return val;
            }
        }

        /// <summary>
        /// 根据传入的数据类型名创建对应的数据集合，可针对需求进行扩展
        /// </summary>
        public DataItemCollection CreateCollection(string id)
        {
            // string.Compare with no options is case-sensitive, so "layers" does not match
            // "Layers" and falls through to the empty default. For example, "TextHeights" goes to
            // AnnotationProperty, "UIFontInfos" goes to CurrentMtext, and "Foo" gets a new empty
            // DataItemCollection.
            if (string.Compare(id, "Layers") == 0 || string.Compare(id, "Linetypes") == 0 || string.Compare(id, "LineWeights") == 0
              || string.Compare(id, "PlotStyles") == 0 || string.Compare(id, "LayerStates") == 0)
                return BindingInfo.CommonProperty.CreateCollection(id);
            else if (string.Compare(id, "TextStyles") == 0 || string.Compare(id, "TextHeights") == 0 || string.Compare(id, "DimensionStyles") == 0
                || string.Compare(id, "MLeaderStyles") == 0 || string.Compare(id, "TableStyles") == 0 || string.Compare(id, "DimensionLayers") == 0) {
                return BindingInfo.AnnotationProperty.CreateCollection(id);
                }
            else if (string.Compare(id, "Views") == 0 || string.Compare(id, "UCSs") == 0 || string.Compare(id, "VisualStyles") == 0 || string.Compare(id, "ViewPortList") == 0)
                return BindingInfo.ViewProperty.CreateCollection(id);
            else if (string.Compare(id, "UIFontInfos") == 0)
                return BindingInfo.CurrentMtext.CreateCollection(id);
            else if (string.Compare(id, "SearchRange") == 0 || string.Compare(id, "SearchObjectType") == 0 || string.Compare(id, "WinSelMode") == 0)
                return BindingInfo.OthertabsProperty.CreateCollection(id);
            else
                return new DataItemCollection();
        }

        #region Properties
        /// <summary>
        /// 选项板宿主对象数据管理的选择集，存储有关选择操作的所有信息
        /// </summary>
        public Selection Selection
        {
            get
            {
                return mSelection;
            }
        }

        /// <summary>
        /// 左侧属性窗口数据的集合类
        /// </summary>
        public BindingInfo BindingInfo
        {
            // Not stored here. Each read returns the BindingInfo that
            // RibbonUpdataEngine.UIBindings holds at that moment, so CreateCollection uses
            // whichever binding set is current when a key is first requested.
            get { return RibbonUpdataEngine.UIBindings.BindingInfo; }
        }

        /// <summary>
        /// 图层数据集合
        /// </summary>
        public DataItemCollection Layers
        {
            // Like every named property below, this goes through the indexer. The first read
            // builds and caches the collection, and later reads return that same object.
            get { return this["Layers"]; }
        }

        /// <summary>
        /// 线宽数据集合
        /// </summary>
        public DataItemCollection LineWeights
        {
            get { return this["LineWeights"]; }
        }

        /// <summary>
        /// 线型数据集合
        /// </summary>
        public DataItemCollection Linetypes
        {
            get { return this["Linetypes"]; }
        }

        /// <summary>
        /// 字体信息数据集合
        /// </summary>
        public DataItemCollection UIFontInfos
        {
            get { return this["UIFontInfos"]; }
        }

        /// <summary>
        /// 文字样式数据集合
        /// </summary>
        public DataItemCollection TextStyles
        {
            get { return this["TextStyles"]; }
        }

        /// <summary>
        /// 文字高度数据集合
        /// </summary>
        public DataItemCollection TextHeights
        {
            get { return this["TextHeights"]; }
        }

        /// <summary>
        /// 标注样式数据集合
        /// </summary>
        public DataItemCollection DimensionStyles
        {
            get { return this["DimensionStyles"]; }
        }

        /// <summary>
        /// 多重引线样式数据集合
        /// </summary>
        public DataItemCollection MLeaderStyles
        {
            get { return this["MLeaderStyles"]; }
        }

        /// <summary>
        /// 表格样式数据集合
        /// </summary>
        public DataItemCollection TableStyles
        {
            get { return this["TableStyles"]; }
        }

        /// <summary>
        /// 视图样式数据集合
        /// </summary>
        public DataItemCollection Views
        {
            get { return this["Views"]; }
        }

        /// <summary>
        /// UCSs样式样式数据集合
        /// </summary>
        public DataItemCollection UCSs
        {
            get { return this["UCSs"]; }
        }

        /// <summary>
        /// VisualStyles样式数据集合
        /// </summary>
        public DataItemCollection VisualStyles
        {
            get { return this["VisualStyles"]; }
        }


        /// <summary>
        /// 视口样式数据集合
        /// </summary>
        public DataItemCollection ViewPortList
        {
            get { return this["ViewPortList"]; }
        }

        /// <summary>
        /// 打印样式样式数据集合
        /// </summary>
        public DataItemCollection PlotStyles
        {
            get { return this["PlotStyles"]; }
        }

        /// <summary>
        /// 图层状态样式数据集合
        /// </summary>
        public DataItemCollection LayerStates
        {
            get { return this["LayerStates"]; }
        }
        /// <summary>
        /// 查全字符/查全范围数据集合
        /// </summary>
        public DataItemCollection SearchRange
        {
            get { return this["SearchRange"]; }
        }

        /// <summary>
        /// 查全图元/对象数据集合
        /// </summary>
        public DataItemCollection SearchObjectType
        {
            get { return this["SearchObjectType"]; }
        }

        /// <summary>
        /// 窗口选择方式数据集合
        /// </summary>
        public DataItemCollection WinSelMode
        {
            get { return this["WinSelMode"]; }
        }

        /// <summary>
        /// 标注图层数据集合
        /// </summary>
        public DataItemCollection DimensionLayers
        {
            get { return this["DimensionLayers"]; }
        }

        #endregion
    }
}
