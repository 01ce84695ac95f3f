/*
 * Keeps one property-info object for each of fifteen categories: common, annotation, view, other
 * tabs, and the contextual ones such as array, Mtext, block editor, hatch and section plane. Each
 * getter builds its object on the first read and hands back that same instance on every later
 * read, so every caller shares one set of state. DocDataItemCollection, for example, sets
 * CommonProperty.OpenCommand on the instance it reaches through
 * RibbonUpdataEngine.UIBindings.BindingInfo. There is no setter or reset, so an object lives as
 * long as the BindingInfo that made it. The constructor reads the engine's selection collection,
 * so RibbonUpdataEngine.UIBindings must already be reachable when a BindingInfo is built.
 */
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.Colors;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.GraphicsInterface;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// Nothing here is created eagerly: a fresh BindingInfo holds only the selection reference, and
    /// each info object appears on its getter's first read.
    /// </summary>
    public class BindingInfo
    {
        /// <summary>
        /// Setting the other-tabs field to null matches its default value; OthertabsProperty still
        /// creates it on demand.
        /// </summary>
        public BindingInfo()
        {
            mOthertabsPropertyInfo = null;
            // The reference is taken once, here; if the engine's Selection property later points
            // elsewhere, this field keeps the old object.
            mSelection = RibbonUpdataEngine.UIBindings.Collections.Selection;
        }

        public CommonPropertyInfo CommonProperty
        {
            get
            {
                // Create-on-first-read: the first call builds the object, and later calls return
                // that same instance, so a flag set by one caller is seen by every other.
                if (mCommonPropertyInfo == null)
                {
                    mCommonPropertyInfo = new CommonPropertyInfo();
                }
                return mCommonPropertyInfo;
            }
        }

        public AnnotationPropertyInfo AnnotationProperty
        {
            get
            {
                if (mAnnotationPropertyInfo == null)
                {
                    mAnnotationPropertyInfo = new AnnotationPropertyInfo();
                }

                return mAnnotationPropertyInfo;
            }
        }

        public ViewPropertyInfo ViewProperty
        {
            get
            {
                if (mViewPropertyInfo == null)
                {
                    mViewPropertyInfo = new ViewPropertyInfo();
                }

                return mViewPropertyInfo;
            }
        }

        /// <summary>
        /// Like the others, this starts null (also set explicitly in the constructor) and is built
        /// on its first read.
        /// </summary>
        public OthertabsPropertyInfo OthertabsProperty
        {
            get
            {
                if (mOthertabsPropertyInfo == null)
                {
                    mOthertabsPropertyInfo = new OthertabsPropertyInfo();
                }

                return mOthertabsPropertyInfo;
            }
        }
        /// <summary>
        /// The contextual-tab getters use the Current prefix but follow the same rule: one
        /// instance, made on first read and kept.
        /// </summary>
        public ArrayPropertyInfo CurrentArray
        {
            get
            {
                if (mArrayPropertyInfo == null)
                {
                    mArrayPropertyInfo = new ArrayPropertyInfo();
                }

                return mArrayPropertyInfo;
            }
        }

        public MtextPropertyInfo CurrentMtext
        {
            get
            {
                if (mMtextPropertyInfo == null)
                {
                    mMtextPropertyInfo = new MtextPropertyInfo();
                }

                return mMtextPropertyInfo;
            }
        }

        public BlockEditorPropertyInfo CurrentBlockEditor
        {
            get
            {
                if (mBlockEditorPropertyInfo == null)
                {
                    mBlockEditorPropertyInfo = new BlockEditorPropertyInfo();
                }

                return mBlockEditorPropertyInfo;
            }
        }
        /// <summary>
        /// The m_ prefixed fields from here on behave the same as the m prefixed ones above.
        /// </summary>
        public PointCloudExPropertyInfo CurrentPointCloudEx
        {
            get
            {
                if (m_PointCloudExPropertyInfo == null)
                {
                    m_PointCloudExPropertyInfo = new PointCloudExPropertyInfo();
                }

                return m_PointCloudExPropertyInfo;
            }
        }

        public UnderlayPropertyInfo CurrentUnderlay
        {
            get
            {
                if (m_UnderlayPropertyInfo == null)
                {
                    m_UnderlayPropertyInfo = new UnderlayPropertyInfo();
                }
                return m_UnderlayPropertyInfo;
            }
        }
        public TableCellPropertyInfo CurrentTableCell
        {
            get
            {
                if (m_TableCellPropertyInfo == null)
                {
                    m_TableCellPropertyInfo = new TableCellPropertyInfo();
                }
                return m_TableCellPropertyInfo;
            }
        }

        public OtherContextualPropertyInfo CurrentOtherContextual
        {
            get
            {
                if (m_OtherContextualPropertyInfo == null)
                {
                    m_OtherContextualPropertyInfo = new OtherContextualPropertyInfo();
                }
                return m_OtherContextualPropertyInfo;
            }
        }

        public HatchPropertyInfo CurrentHatch
        {
            get
            {
                if (m_HatchPropertyInfo == null)
                {
                    m_HatchPropertyInfo = new HatchPropertyInfo();
                }
                return m_HatchPropertyInfo;
            }
        }
        public FileComparePropertyInfo CurrentFileCompare
        {
            get
            {
                if (m_FileComparePropertyInfo == null)
                {
                    m_FileComparePropertyInfo = new FileComparePropertyInfo();
                }
                return m_FileComparePropertyInfo;
            }
        }
        public SectionPlanePropertyInfo CurrentSectionPlane
        {
            get
            {
                if (m_SectionPlanePropertyInfo == null)
                {
                    m_SectionPlanePropertyInfo = new SectionPlanePropertyInfo();
                }
                return m_SectionPlanePropertyInfo;
            }
        }

        #region MemberVariables
        /// <summary>
        /// Points at the engine's selection collection as it was at construction.
        /// </summary>
        private Selection mSelection;

        /// <summary>
        /// Each backing field stays null until its getter runs. Nothing in this class sets one back
        /// to null, so the instance a getter returns stays fixed.
        /// </summary>
        private CommonPropertyInfo mCommonPropertyInfo;

        private AnnotationPropertyInfo mAnnotationPropertyInfo;

        private ViewPropertyInfo mViewPropertyInfo;

        private OthertabsPropertyInfo mOthertabsPropertyInfo;

        private ArrayPropertyInfo mArrayPropertyInfo;

        private MtextPropertyInfo mMtextPropertyInfo;

        private BlockEditorPropertyInfo mBlockEditorPropertyInfo;

        private PointCloudExPropertyInfo m_PointCloudExPropertyInfo;

        private UnderlayPropertyInfo m_UnderlayPropertyInfo;

        private TableCellPropertyInfo m_TableCellPropertyInfo;

        private OtherContextualPropertyInfo m_OtherContextualPropertyInfo;

        private HatchPropertyInfo m_HatchPropertyInfo;

        private FileComparePropertyInfo m_FileComparePropertyInfo;

        private SectionPlanePropertyInfo m_SectionPlanePropertyInfo;
        #endregion
    }
}
