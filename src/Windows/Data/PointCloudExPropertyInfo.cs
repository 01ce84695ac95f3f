/*
 * Backs a point cloud ribbon tab with bindable state: transparency, level of detail, point size,
 * stylization, crop options, crop states, boundary mode and color scheme. Values are cached in
 * fields, read from the selected point cloud's host settings or from system variables, and
 * published through OnPropertyChanged. The constructor subscribes to document activation, object
 * modification, selection changes and seven system variables; RemoveEventHandlers, reached through
 * Dispose, removes the same subscriptions. Public setX methods only refresh a cached field and
 * notify. Property setters and the nested commands write to the drawing, usually under a document
 * lock and transaction, then call SynchZcadDisplay. The static IsClosed flag is shared by all
 * instances.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;
using System.ComponentModel;

using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.GraphicsSystem;
using EvnoTec.ZaldeLix.Internal;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    //----------------------------------------------------------------------------
    public sealed unsafe partial class PointCloudExPropertyInfo : PropertyInfoBase, System.IDisposable
    {
        //////////////////////////////////////////////////////
        // Transparency
        private string m_Transparency;//transparency text
        private int m_iTransparency;//transparency value

        /// <summary>
        /// Text forms of the level of detail and point size; both are replaced when the matching
        /// system variable changes.
        /// </summary>
        private string m_LOD;
        private string m_PointSize;
        /// <summary>
        /// Stylization index from the selected point cloud's settings; the constructor uses 0 when
        /// the selection is empty or holds anything other than point clouds.
        /// </summary>
        private int m_StylizationType;

        /// <summary>
        /// Crop is disabled while the current view is in perspective. Uncrop is enabled only while
        /// the selected cloud has at least one crop state.
        /// </summary>
        private bool m_CropEnabled;
        private bool m_UncropEnabled;
        /// <summary>
        /// Set only by updateCropStateList: true when exactly one object is selected and cropping
        /// is reported to exist.
        /// </summary>
        private bool m_CropStateComboEnabled;
        /// <summary>
        /// Each panel flag is true when its system variable is nonzero at construction. Later
        /// updates treat only the value 1 as checked.
        /// </summary>
        private bool m_ExternalReferenceChecked;
        private bool m_ManagerChecked;

        private bool m_CropShowHide;
        private bool m_CroppingInvert;

        private bool m_Perspective;

        /// <summary>
        /// Created on first use by the Stylization getter and reused afterwards.
        /// </summary>
        private StylizationTypeCommand m_StylizationCommand;

        /// <summary>
        /// Created on first use by the Boundary getter and reused afterwards.
        /// </summary>
        private BoundaryCommand m_BoundaryCommand;

        private TransparencyUtils m_TransparencyUtils;

        /// <summary>
        /// Entry of m_CropStateList at the current crop index; it keeps its old value when that
        /// index is out of range.
        /// </summary>
        private CropStateInfo m_CropState;
        private ObservableCollection<CropStateInfo> m_CropStateList;
        private bool m_CropStateManageEnabled;
        private bool m_CropStateSaveAsEnabled;

        private bool m_IsActive;
        /// <summary>
        /// Static, so it is shared by every instance. It is true whenever the last refresh found no
        /// selection made only of point clouds, and isInPointCloudTab reads it.
        /// </summary>
        private static bool IsClosed;

        static PointCloudExPropertyInfo()
        {
            // Starts closed until an instance constructs or sees a point-cloud-only selection.
            IsClosed = true;
        }

        //////////////////////////////////////////////////////////////
        public PointCloudExPropertyInfo()
        {
            m_StylizationCommand = null;
            m_BoundaryCommand = null;

            m_IsActive = true;
            // These handlers must match RemoveEventHandlers one for one. Removing a new delegate
            // works because delegates compare equal by target and method.
            RibbonUpdataEngine.Instance().DocumentActivatedEvent += new DocumentCollectionEventHandler(DocumentActivated);
            RibbonUpdataEngine.Instance().ObjectModifiedEvent += new ObjectEventHandler(ObjectModified);
            GetSelection().CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.SelectionChanged);

            // All seven variables route to SystemVariableChanged, which dispatches on the variable
            // name.
            RibbonUpdataEngine.UIBindings.SystemVariables["POINTCLOUDLOD"].PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.SystemVariableChanged);
            RibbonUpdataEngine.UIBindings.SystemVariables["POINTCLOUDPOINTSIZE"].PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.SystemVariableChanged);
            RibbonUpdataEngine.UIBindings.SystemVariables["PERSPECTIVE"].PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.SystemVariableChanged);
            RibbonUpdataEngine.UIBindings.SystemVariables["TILEMODE"].PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.SystemVariableChanged);
            RibbonUpdataEngine.UIBindings.SystemVariables["CVPORT"].PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.SystemVariableChanged);
            RibbonUpdataEngine.UIBindings.SystemVariables["PCMSTATE"].PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.SystemVariableChanged);
            RibbonUpdataEngine.UIBindings.SystemVariables["XREFPANELSTATE"].PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.SystemVariableChanged);

            // Must exist before getCurrentTransparency runs below, because getTransparencyInfo
            // reads through it.
            m_TransparencyUtils = new TransparencyUtils();

            // Initial panel states read from the system variables; SystemVariableChanged keeps
            // them in step afterwards.
            m_ExternalReferenceChecked = (Convert.ToInt16(Application.GetSystemVariable("XREFPANELSTATE")) != 0);
            m_ManagerChecked = (Convert.ToInt32(Application.GetSystemVariable("PCMSTATE")) != 0);

            // set com var
            if (!m_IsActive)
            {
                m_Transparency = SupportResourceUtil.GetString("ID_RB4310");
                m_LOD = null;
                m_PointSize = null;
                m_StylizationType = 0;

                m_CropEnabled = false;
                m_UncropEnabled = false;
                m_CropShowHide = false;
                m_CroppingInvert = false;
                m_CropStateList = null;
                m_CropState = null;
            }
            else
            {
                // Building the info counts as having the tab open, so isInPointCloudTab can return
                // true from now on.
                IsClosed = false;
                // m_Transparency is still null here, and Convert.ToInt16 of a null string gives 0.
                // The cached-text shortcut in getCurrentTransparency therefore cannot apply, and
                // the numeric text is used.
                m_Transparency = getCurrentTransparency();

                int nLod = getPointCloudLOD();
                m_LOD = nLod.ToString();
                int nSize = getPointCloudPointSize();
                m_PointSize = nSize.ToString();

                Selection selection = GetSelection();
                // Settings() resolves the selection to one object, so stylization is read only for
                // a nonempty, point-cloud-only selection.
                if (selection != null && selection.Count > 0 && selection.ContainsOnly(Module1.PointCloud()))
                {
                    m_StylizationType = GetPointCloudStylizationType();
                }
                else
                {
                    m_StylizationType = 0;
                }

                // Crop is enabled only when the current viewport's view is not in perspective.
                m_CropEnabled = (IsCurrentInPerspectiveMode() ? false : true);
                m_UncropEnabled = findCurrentCrop();
                m_CropShowHide = GetPointCloudCropShow();
                m_CroppingInvert = GetPointCloudCroppingInvert();
                m_Perspective = (Convert.ToInt16(Application.GetSystemVariable("PERSPECTIVE")) != 0);
                // A current crop index of -1 maps to the first entry. For example, with names
                // ["A","B"] and index -1, p is 0 and CropState becomes "A". An empty list leaves
                // CropState null.
                m_CropStateList = GetPointCloudCropStateNameList();
                int nCurCrop = GetPointCloudCurrentCropStateName();
                int p = nCurCrop == -1 ? 0 : nCurCrop;
                if (p < m_CropStateList.Count)
                {
                    m_CropState = m_CropStateList[p];
                }
                // Rebuilds the list in place and may append entries and reselect CropState, so it
                // runs after the direct assignment above.
                updateCropStateList();

                // The collection starts empty, so updateColorScheme takes its empty-collection
                // branch and builds the current item directly from the settings.
                m_ColorSchemes = new DataItemCollection();
                ColorSchemeInfo info = new ColorSchemeInfo();
                GetColorSchemeComboCurrentState(ref info);
                updateColorScheme();
            }
        }

        /// <summary>
        /// Mirror of the constructor's subscriptions. Dispose(true) calls it so the engine and
        /// system variable objects stop holding this instance.
        /// </summary>
        private void RemoveEventHandlers()
        {
            RibbonUpdataEngine.Instance().DocumentActivatedEvent -= new DocumentCollectionEventHandler(DocumentActivated);
            RibbonUpdataEngine.Instance().ObjectModifiedEvent -= new ObjectEventHandler(ObjectModified);
            GetSelection().CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.SelectionChanged);

            RibbonUpdataEngine.UIBindings.SystemVariables["POINTCLOUDLOD"].PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.SystemVariableChanged);
            RibbonUpdataEngine.UIBindings.SystemVariables["POINTCLOUDPOINTSIZE"].PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.SystemVariableChanged);
            RibbonUpdataEngine.UIBindings.SystemVariables["PERSPECTIVE"].PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.SystemVariableChanged);
            RibbonUpdataEngine.UIBindings.SystemVariables["TILEMODE"].PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.SystemVariableChanged);
            RibbonUpdataEngine.UIBindings.SystemVariables["CVPORT"].PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.SystemVariableChanged);
            RibbonUpdataEngine.UIBindings.SystemVariables["PCMSTATE"].PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.SystemVariableChanged);
            RibbonUpdataEngine.UIBindings.SystemVariables["XREFPANELSTATE"].PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.SystemVariableChanged);
        }

        /// <summary>
        /// Gets the transparency value.
        /// </summary>
        /// <param name="nTransparencyValue">The method will change the value according.</param>
        /// <return>
        /// 0   ByLayer
        /// 1   ByBlock
        /// 2   Value
        /// 3   Various
        /// 4   Last
        /// </return>
        public int getTransparencyInfo(ref int nTransparencyValue)
        {
            // The output is zeroed first, so callers see 0 when -2 (no drawing) is returned.
            nTransparencyValue = 0;
          
            if (null == RibbonUpdataEngine.CurDwg())
                return -2;

            // For codes 0 and 2 the utility returns an alpha from 0 to 255, which is turned into a
            // percentage where 0 is opaque. Alpha 255 gives 0, alpha 0 gives 100, and alpha 128
            // gives 100-50.196, truncated to 49. Other codes leave the value as returned.
            int val = m_TransparencyUtils.GetDisplayTransparencyInfo(ref nTransparencyValue);
            if (0 == val || 2 == val)
            {
                //convert Alpha to transparency value.
                nTransparencyValue = (int)(100 - nTransparencyValue * 100.0 / 255.0);
            }

            return val;
        }

        /// <summary>
        /// Builds the transparency text for the combo box. Codes -2 and 3 return an empty string.
        /// Code -1 returns the ID_RB4310 text. Code 1 forces the value to 0, while codes 0, 2 and 4
        /// keep it. If the cached m_Transparency parses to the same nonzero number, the cached text
        /// is returned unchanged; otherwise the number is formatted.
        /// </summary>
        public String getCurrentTransparency()
        {            
            String strTransparency = SupportResourceUtil.GetString("ID_RB4310");
                
            String strCtransparency = "";
            int value = -1;
            int transType = getTransparencyInfo(ref value);

            if (-2 != transType && 3 != transType)
            {  
                bool bByLay = false;
                if (-1 == transType) // Can't get current value, set to bylayer
                {
                    value = 0;
                    bByLay = true;
                }
                else if (4 != transType && 2 != transType)
                {
                    value = (0 == transType) ? value : 0;
                }

                try
                {
                    // Example: if the cached text is "40" and the value is 40, "40" is returned as
                    // is. A value of 0 is always reformatted. Non-numeric cached text throws
                    // FormatException and falls to formatting. Text outside the Int16 range throws
                    // OverflowException, which goes to the general handler and leaves the result
                    // empty unless the ByLayer case applies.
                    if ((Convert.ToInt16(m_Transparency) == value) && (0 != value))
                    {
                        strCtransparency = m_Transparency;
                        return strCtransparency;
                    }
                    else
                        strCtransparency = value.ToString();
                }
                catch (System.FormatException)
                {
                    strCtransparency = value.ToString();
                }
                catch (Exception ex)
                {
                    RibbonUpdataEngine.NetExceptionProcess(ex);
                }
                if (bByLay)
                    strCtransparency = strTransparency; //ByLayer
            }

            return strCtransparency;
        }

        /// <summary>
        /// Sets tansparency text.
        /// </summary>
        public void setTransparency (String trans) 
        {
	        // Only updates the cached text and notifies; it never writes to the drawing. With a
	        // selection, it notifies only when the text differs. With no selection, it resets to
	        // the ID_RB4310 text and notifies every time.
	        int selCount = GetSelection().Count;	
            if(0 < selCount && 0 != string.Compare(m_Transparency, trans))
            {
                m_Transparency = trans;
                OnPropertyChanged("Transparency");
            }
            else if(0 == selCount)
            {
                m_Transparency = SupportResourceUtil.GetString("ID_RB4310");;
                OnPropertyChanged("Transparency");
            }
        }

        /// <summary>
        /// iMethod 0 selects ByLayer, 1 selects ByBlock, and any other value sets an explicit alpha
        /// from the percentage in iValue. iValue is ignored for 0 and 1. Nothing happens without a
        /// drawing.
        /// </summary>
        public void setTransparency(int iMethod,int iValue)
        {
            if(null != RibbonUpdataEngine.CurDwg())
            {
                Colors.Transparency transparency = new Colors.Transparency();
         
                if (0 == iMethod)
                {
                        transparency.SetMethod(EvnoTec.ZaldeLix.Colors.TransparencyMethod.kByLayer);
                }
                else if(1 == iMethod)
                {
                    transparency.SetMethod(EvnoTec.ZaldeLix.Colors.TransparencyMethod.kByBlock);
                }
                else
                {
                    // Integer arithmetic turns the percentage back into an alpha. 0 gives 255, 45
                    // gives 55*255/100 = 140, and 90 gives 25. Convert.ToByte throws for iValue
                    // below 0 or above 100; the Transparency setter only passes 0 to 90.
                    byte alpha = System.Convert.ToByte((100 - iValue) * 255 / 100);
                    transparency.SetAlpha(alpha);
                }
                m_TransparencyUtils.SetTransparency(transparency);
            }
        }

        /// <summary>
        /// Asks the graphics view of the viewport numbered by CVPORT rather than reading the
        /// PERSPECTIVE variable. It returns false when there is no drawing, document, graphics
        /// manager or view.
        /// </summary>
        public bool IsCurrentInPerspectiveMode() //return true if perspective=1
        {
            if (null == RibbonUpdataEngine.CurDwg())
                return false;

            EvnoTec.ZaldeLix.ApplicationServices.Document doc = RibbonUpdataEngine.CurDoc();
            if (null == doc)
            {
                return false;
            }
            int vpId = System.Convert.ToInt32(EvnoTec.ZaldeLix.ApplicationServices.Application.GetSystemVariable("CVPORT"));	
            EvnoTec.ZaldeLix.GraphicsSystem.Manager graphicsManager = doc.GraphicsManager;
            if (null == graphicsManager)
            {
                return false;
            }
            EvnoTec.ZaldeLix.GraphicsSystem.View gsView = graphicsManager.GetCurrentZcGsView(vpId);

            if (null != gsView && gsView.IsPerspective)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Check if there is a avialable crop.
        /// </summary>
        /// <returns>
        /// True if there is a crop, Otherwise return false.
        /// </returns>
        public bool findCurrentCrop()
        {
            // True when the selected point cloud's settings list at least one crop state; false
            // when no drawing is open.
            if (null == RibbonUpdataEngine.CurDwg())
                return false;

            return ((GetPointCloudCroppingCount() > 0) ? true : false);
        }

        /// <summary>
        /// Maps the PointCloudBoundary variable to the ribbon index in reverse order: 0 gives 2, 1
        /// gives 1 and 2 gives 0. Any other value gives 0, and -1 is returned when no drawing is
        /// open. BoundaryCommand applies the inverse mapping, so the round trip matches.
        /// </summary>
        public short getPointCloudBoundary()
        {
            if (null == RibbonUpdataEngine.CurDwg())
                return -1;

            short val = 0;
            object resVal = EvnoTec.ZaldeLix.ApplicationServices.Application.GetSystemVariable("PointCloudBoundary");
            switch (Convert.ToInt16(resVal))
            {
                case 0:
                    val = 2;//always, update UI
                    break;
                case 1:
                    val = 1;
                    break;
                case 2:
                    val = 0;
                    break;
            }
            return val;
        }

        /// <summary>
        /// Writes the enum as the variable value: eNoBoundary 0, eOnlyWhenSelected 1, eAlways 2.
        /// Any other value, such as eInvalid from BoundaryCommand, returns without writing. The
        /// write happens under a document lock.
        /// </summary>
        public static void setPointCloudBoundary(PointCloudBoundary eValue)
        {
            if (null != RibbonUpdataEngine.CurDwg())
            {
                int val = 0;

                switch (eValue)
                {
                    case PointCloudBoundary.eNoBoundary:
                        val = 0;
                        break;
                    case PointCloudBoundary.eOnlyWhenSelected:
                        val = 1;
                        break;
                    case PointCloudBoundary.eAlways:
                        val = 2;
                        break;
                    default:
                        return;
                }

                EvnoTec.ZaldeLix.ApplicationServices.Document doc = RibbonUpdataEngine.CurDoc();
                if (null != doc)
                {
                    EvnoTec.ZaldeLix.ApplicationServices.DocumentLock docLock = doc.LockDocument();
                    EvnoTec.ZaldeLix.ApplicationServices.Application.SetSystemVariable("PointCloudBoundary", val);
                    if (docLock != null) docLock.Dispose();
                }
            }
        }

        /// <summary>
        /// changes the value of CropShow
        /// </summary>
        /// <param name="bValue"></param>
        public void setCropShow(bool bValue)
        {
            // Works inside a document lock and a transaction. With a selection, objects on locked
            // layers are removed and counted, a message reports the count, and crop show is
            // written only when none were removed. The transaction is committed even when nothing
            // changed.
            EvnoTec.ZaldeLix.ApplicationServices.Document doc = RibbonUpdataEngine.CurDoc();
            if (null != doc)
            {
                EvnoTec.ZaldeLix.ApplicationServices.DocumentLock docLock = null;
                Transaction transaction = null;
                try
                {
                    docLock = doc.LockDocument();
                    transaction = doc.TransactionManager.StartTransaction();
                    if (0 < RibbonUpdataEngine.UIBindings.Collections.Selection.Count)
                    {
                        int nNum = 0;
                        RemoveObjectsOnLockedLayer(transaction, ref nNum);
                        ExcludeObjectMessageBox(0, nNum);

                        if (0 == nNum)
                        {
                            SetPointCloudCropShow(bValue);
                        }
                    }
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    // Failures are passed to the engine's exception handler and the transaction is
                    // aborted. The finally block then disposes the transaction before the lock,
                    // the reverse of the order they were acquired.
                    RibbonUpdataEngine.NetExceptionProcess(ex);
                    transaction.Abort();
                }
                finally
                {
                    if (transaction != null) transaction.Dispose();
                    if (docLock != null) docLock.Dispose();
                }
            }
        }

        /// <summary>
        /// Same lock, transaction and locked-layer rule as setCropShow, applied to the
        /// cropping-invert flag.
        /// </summary>
        public void setCroppingInvert(bool bValue)
        {
            EvnoTec.ZaldeLix.ApplicationServices.Document doc = RibbonUpdataEngine.CurDoc();
            if (null != doc)
            {
                EvnoTec.ZaldeLix.ApplicationServices.DocumentLock docLock = null;
                Transaction transaction = null;
                try
                {
                    docLock = doc.LockDocument();
                    transaction = doc.TransactionManager.StartTransaction();
                    if (0 < RibbonUpdataEngine.UIBindings.Collections.Selection.Count)
                    {
                        int nNum = 0;
                        RemoveObjectsOnLockedLayer(transaction, ref nNum);
                        ExcludeObjectMessageBox(0, nNum);

                        if (0 == nNum)
                        {
                            SetPointCloudCroppingInvert(bValue);
                        }
                    }
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    RibbonUpdataEngine.NetExceptionProcess(ex);
                    transaction.Abort();
                }
                finally
                {
                    if (transaction != null) transaction.Dispose();
                    if (docLock != null) docLock.Dispose();
                }
            }   
        }

        //////////////////////////////////////////////////////////////////////////
        public static bool isInPointCloudTab()
        {
            // True only while the tab is open, meaning IsClosed is false, and the engine reports
            // that no selection refresh is needed.
            return ((!IsClosed && RibbonUpdataEngine.NoNeedRefreshSelection) ? true : false);
        }
        //////////////////////////////////////////////////////////////////////////

        public void DocumentActivated(object sender, DocumentCollectionEventArgs e)
        {
            // The Document is passed as the sender. It is not a Selection, so updatePointCloudTab
            // falls back to the current selection.
            updatePointCloudTab(e.Document, null);
        }

        /// <summary>
        /// LOD and point size are copied as invariant-culture text. The panel variables update the
        /// checked flags with only the value 1 counting as checked. PERSPECTIVE, TILEMODE and
        /// CVPORT trigger a full tab refresh in contextual mode. Otherwise only PERSPECTIVE acts: a
        /// parsed value of 0 enables crop and any other parsed value disables it, while text that
        /// fails to parse is ignored.
        /// </summary>
        public void SystemVariableChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            EvnoTec.ZaldeLix.Windows.Data.SystemVariable sysVar = sender as EvnoTec.ZaldeLix.Windows.Data.SystemVariable;
            if (null != sysVar)
            {
                string sVarName = sysVar.Name;
                if (0 == String.Compare(sVarName, "POINTCLOUDLOD"))
                {
                    m_LOD = System.Convert.ToString(sysVar.Value, System.Globalization.CultureInfo.InvariantCulture);
                    OnPropertyChanged("Lod");
                }
                else if (0 == String.Compare(sVarName, "POINTCLOUDPOINTSIZE"))
                {
                    m_PointSize = System.Convert.ToString(sysVar.Value, System.Globalization.CultureInfo.InvariantCulture);
                    OnPropertyChanged("PointSize");
                }
                else if (0 == String.Compare(sVarName, "PCMSTATE"))
                {
                    // Uses setManagerChecked rather than the ManagerChecked setter, so only the
                    // cached flag and its notification change and no palette command is run.
                    bool bChecked = (1 == System.Convert.ToInt32(sysVar.Value)) ? true : false;
                    setManagerChecked(bChecked);
                }
                else if(0 == String.Compare(sVarName, "XREFPANELSTATE"))
                {
                    bool bChecked = (1 == System.Convert.ToInt32(sysVar.Value)) ? true : false;
                    setExternalReferenceChecked(bChecked);
                }
                else if(0 == String.Compare(sVarName, "PERSPECTIVE")
                    || 0 == String.Compare(sVarName, "TILEMODE")
                    || 0 == String.Compare(sVarName, "CVPORT"))
                {
                    if (RibbonUpdataEngine.IsContextual)
                    {
                        updatePointCloudTab(null, null);
                    }
                    else if (0 == String.Compare(sVarName, "PERSPECTIVE"))
                    {
                        short isPerspectiveValue = 0;
                        bool bOk = TryParseInt16(Convert.ToString(sysVar.Value), ref isPerspectiveValue);
                        if (bOk)
                        {
                            bool bCropEnabled = (0 == isPerspectiveValue) ? true : false;
                            setCropEnabled(bCropEnabled);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Re-reads every cached value from the selected point clouds after an object change, while
        /// a refresh is allowed and the selection holds only point clouds. Unlike
        /// updatePointCloudTab, it leaves IsClosed untouched.
        /// </summary>
        public void ObjectModified(Object sender, EvnoTec.ZaldeLix.DatabaseServices.ObjectEventArgs e)
        {
            if (!RibbonUpdataEngine.NoNeedRefreshSelection)
            {
                Selection selection = GetSelection();
                if (selection != null && 0 != selection.Count && selection.ContainsOnly(Module1.PointCloud()))
                {
                    bool bCropEnabled = IsCurrentInPerspectiveMode() ? false : true;
                    setCropEnabled(bCropEnabled);
                    setUncropEnabled(findCurrentCrop());

                    bool bChecked = (Convert.ToInt16(Application.GetSystemVariable("XREFPANELSTATE")) != 0);
                    setExternalReferenceChecked(bChecked);

                    setCropShowHide(GetPointCloudCropShow());
                    setCropInvert(GetPointCloudCroppingInvert());

                    OnPropertyChanged("Transparency"); //delobj cause tran be changed to bylayer

                    // Stylization and the crop state list are refreshed before transparency and
                    // color scheme. Each one reads the settings of the current selection
                    // independently.
                    setStylizationType(GetPointCloudStylizationType());
                    updateCropStateList();
                    setTransparency(getCurrentTransparency());
                    updateColorScheme();

                    bool bPsp = (Convert.ToInt16(Application.GetSystemVariable("PERSPECTIVE")) != 0);
                    setPerspective(bPsp);

                    // These properties have no backing field, so they are only re-evaluated by the
                    // binding when notified here.
                    OnPropertyChanged("StylizationNormalEnabled");
                    OnPropertyChanged("StylizationIntensityEnabled");
                    OnPropertyChanged("StylizationClassificationEnabled");
                    OnPropertyChanged("IsSinglePointCloud");
                }
            }
        }

        public void SelectionChanged(Object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            updatePointCloudTab(null, null);
        }

        /// <summary>
        /// Central refresh, skipped entirely while the engine reports that no selection refresh is
        /// needed. The sender is used when it is a Selection; otherwise the current selection is
        /// read. A point-cloud-only selection reopens the tab and reloads all fields. Any other
        /// selection only marks the tab closed and leaves the fields as they were.
        /// </summary>
        public void updatePointCloudTab(Object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (!RibbonUpdataEngine.NoNeedRefreshSelection)
            {
                Selection selection = sender as Selection;
                if (null == selection)
                {
                    selection = GetSelection();
                }

                if (null != selection && 0 != selection.Count && selection.ContainsOnly(Module1.PointCloud()))
                {
                    IsClosed = false;
                    bool bCropEnabled = IsCurrentInPerspectiveMode() ? false : true;
                    setCropEnabled(bCropEnabled);
                    setUncropEnabled(findCurrentCrop());

                    bool bChecked = (Convert.ToInt16(Application.GetSystemVariable("XREFPANELSTATE")) != 0);
                    setExternalReferenceChecked(bChecked);
                    setCropShowHide(GetPointCloudCropShow());
                    setCropInvert(GetPointCloudCroppingInvert());

                    bool bPsp = (Convert.ToInt16(Application.GetSystemVariable("PERSPECTIVE")) != 0);
                    setPerspective(bPsp);

                    setTransparency(getCurrentTransparency());
                    
                    int nStylizationType = 0;
                    if (0 != selection.Count)
                    {
                        nStylizationType = GetPointCloudStylizationType();
                    }

                    setStylizationType(nStylizationType);//update combobox when selection changed

                    //update Crop list
                    updateCropStateList();
                    updateColorScheme();

                    OnPropertyChanged("StylizationNormalEnabled");
                    OnPropertyChanged("StylizationIntensityEnabled");
                    OnPropertyChanged("StylizationClassificationEnabled");
                    OnPropertyChanged("IsSinglePointCloud");
                }
                else
                {
                    IsClosed = true;
                }
            }
        }
        /////////////////////////////////////////////////////////////////////////////////////////////
        //Data Property
        public string Transparency
        {
            // The setter accepts only integer text from 0 to 90. The cast to uint turns negatives
            // into huge values, so "-5" is rejected. For "45" the text is cached, alpha 140 is
            // written and the display is synced. Empty or invalid text is ignored silently, and
            // the setter itself raises no notification.
            get { return m_Transparency; }
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    try
                    {  
                        Int32 nValue = -1;
                        bool bVal = TryParseInt32(value, ref nValue);
                        if (bVal && ((uint)nValue <= 90))
                        {
                            m_Transparency = nValue.ToString();
                            setTransparency(2, nValue);
                            Utils.SynchZcadDisplay();
                        }  
                    }
                    catch (System.FormatException)
                    {
                    }
                    catch (Exception ex)
                    {
                        RibbonUpdataEngine.NetExceptionProcess(ex);
                    }
                }
             }
        }

        /// <summary>
        /// <para>Access element: Lod</para> 
        /// </summary>
        /// <value>System.String readonly</value>
        public string Lod
        {
            // Read-only; changes arrive through the POINTCLOUDLOD handler.
            get { return m_LOD; }
        }

        /// <summary>
        /// <para>Access element: PointSize</para> 
        /// </summary>
        /// <value>System.String</value>
        public string PointSize
        {
            // Read-only; changes arrive through the POINTCLOUDPOINTSIZE handler.
            get { return m_PointSize;}
        }

        public int StylizationType
        {
            get { return m_StylizationType; }
        }

        /// <summary>
        /// Notifies even when the value is unchanged, unlike the panel and crop-state setters
        /// below, which notify only on change.
        /// </summary>
        public void setStylizationType(int value)
        {
            if (value != m_StylizationType)
            {
                 m_StylizationType = value;
            }
            OnPropertyChanged("StylizationType");//every time notify please
        }

        public bool CropEnabled
        {
            get { return m_CropEnabled; }
        }

        /// <summary>
        /// The notification is raised whether or not the value changed, so the bound control
        /// re-reads it on every refresh.
        /// </summary>
        public void setCropEnabled(bool bEnabled)
        {
            if (bEnabled != m_CropEnabled)
            {
              m_CropEnabled = bEnabled;
            }
            OnPropertyChanged("CropEnabled");
        }

        public bool UncropEnabled
        {
            get { return m_UncropEnabled; }
        }

        /// <summary>
        /// Notifies unconditionally, as setCropEnabled does.
        /// </summary>
        public void setUncropEnabled(bool bEnabled)
        {
            if (bEnabled != m_UncropEnabled)
            {
                m_UncropEnabled = bEnabled;
            }
            OnPropertyChanged("UncropEnabled");
        }

        public bool CropStateComboEnabled
        {
            get { return m_CropStateComboEnabled; }
        }

        /// <summary>
        /// Called by updateCropStateList on every rebuild; it notifies unconditionally.
        /// </summary>
        public void setCropStateComboEnabled(bool bEnabled)
        {
            if (bEnabled != m_CropStateComboEnabled)
            {
                m_CropStateComboEnabled = bEnabled;
            }
            OnPropertyChanged("CropStateComboEnabled");
        }

        public bool ExternalReferenceChecked
        {
            // The setter runs the open or close command for the panel and raises no notification.
            // The resulting XREFPANELSTATE change comes back through SystemVariableChanged.
            get { return m_ExternalReferenceChecked; }
            set
            {
                m_ExternalReferenceChecked = value;
                String cmd = value ? "^C^C_ExternalReferences" : "^C^C_ExternalReferencesClose";
                RibbonUpdataEngine.Instance().ExecuteCommand(cmd, true);
            }
        }

        /// <summary>
        /// Sync path used by the event handlers: it updates the flag without running a command and
        /// notifies only on change.
        /// </summary>
        public void setExternalReferenceChecked(bool isChecked)
        {
            if (isChecked != m_ExternalReferenceChecked)
            {
                m_ExternalReferenceChecked = isChecked;
                OnPropertyChanged("ExternalReferenceChecked");
            }
        }

        public bool ManagerChecked
        {
            // Like ExternalReferenceChecked, the setter runs a command and relies on the PCMSTATE
            // change handler for later sync.
            get { return m_ManagerChecked; }
            set
            {
                m_ManagerChecked = value;
                String cmd = value ? "^C^C_PointCloudManager" : "^C^C_PointCloudManagerClose";
                RibbonUpdataEngine.Instance().ExecuteCommand(cmd, true);
            }
        }

        public void setManagerChecked(bool isChecked)
        {
            if (isChecked != m_ManagerChecked)
            {
                m_ManagerChecked = isChecked;
                OnPropertyChanged("ManagerChecked");
            }
        }

        public bool CropShowHide
        {
            // The setter caches first, then writes through setCropShow, which skips the write when
            // selected objects sat on locked layers. The field is re-read from the settings on the
            // next selection or object change.
            get { return m_CropShowHide; }
            set
            {
                m_CropShowHide = value;
                setCropShow(value);
                Utils.SynchZcadDisplay();
            }
        }

        /// <summary>
        /// Sync path with no drawing write; it notifies only on change.
        /// </summary>
        public void setCropShowHide(bool value)
        {
            if (value != m_CropShowHide)
            {
                m_CropShowHide = value;
                OnPropertyChanged("CropShowHide");
            }
        }

        public bool CroppingInvert
        {
            // Same write-through pattern as CropShowHide, using setCroppingInvert.
            get { return m_CroppingInvert; }
            set
            {
                m_CroppingInvert = value;
                setCroppingInvert(value);
                Utils.SynchZcadDisplay();
            }
        }

        /// <summary>
        /// Sync path for CroppingInvert; it notifies only on change.
        /// </summary>
        public void setCropInvert(bool isChecked)
        {
            if (isChecked != m_CroppingInvert)
            {
                m_CroppingInvert = isChecked;
                OnPropertyChanged("CroppingInvert");
            }
        }

        public bool Perspective
        {
            // The setter only writes the PERSPECTIVE variable under a document lock; it leaves
            // m_Perspective alone. The field follows through setPerspective on the next tab
            // refresh or object change.
            get { return m_Perspective; }
            set
            {
                if (null != RibbonUpdataEngine.CurDwg())
                {
                    EvnoTec.ZaldeLix.ApplicationServices.Document doc = RibbonUpdataEngine.CurDoc();
                    if (null != doc)
                    {
                        EvnoTec.ZaldeLix.ApplicationServices.DocumentLock docLock = doc.LockDocument();
						int val = value ? 1 : 0;
                        EvnoTec.ZaldeLix.ApplicationServices.Application.SetSystemVariable("PERSPECTIVE", val);
						if (docLock != null) docLock.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Sync path for the Perspective property; it notifies only on change.
        /// </summary>
        public void setPerspective(bool isChecked)
        {
            if (isChecked != m_Perspective)
            {
                m_Perspective = isChecked;
                OnPropertyChanged("Perspective");
            }
        }

        /// <summary>
        /// Read-only; updateCropStateList reassigns the backing field and raises the notification.
        /// </summary>
        public CropStateInfo CropState
        {
            get { return m_CropState; }
        }

        /// <summary>
        /// The same collection instance is cleared and refilled by updateCropStateList once it
        /// exists, so bindings keep their reference.
        /// </summary>
        public ObservableCollection<CropStateInfo> CropStateList
        {
            get { return m_CropStateList; }
        }

        public bool CropStateManageEnabled
        {
            get { return m_CropStateManageEnabled; }
        }

        /// <summary>
        /// Notifies only when the enabled state actually changes.
        /// </summary>
        public void setCropStateManageEnabled(bool isEnabled)
        {
            if (isEnabled != m_CropStateManageEnabled)
            {
                m_CropStateManageEnabled = isEnabled;
                OnPropertyChanged("CropStateManageEnabled");
            }
        }

        public bool CropStateSaveAsEnabled
        {
            get { return m_CropStateSaveAsEnabled; }
        }

        public void setCropStateSaveAsEnabled(bool isEnabled)
        {
            if (isEnabled != m_CropStateSaveAsEnabled)
            {
                m_CropStateSaveAsEnabled = isEnabled;
                OnPropertyChanged("CropStateSaveAsEnabled");
            }
        }

        /// <summary>
        /// Copies the settings' crop names into m_CropStateList. In one special case, a single
        /// entry named like the ID_RB4411 text with index 0, Manage is disabled. When the index
        /// equals the count and the first name differs from that text, an entry with that name is
        /// appended so the index lands on it; for example, ["A","B"] with index 2 gains it at index
        /// 2. An index of -1 appends an empty-named entry and selects index 0.
        /// </summary>
        public void updateCropStateList()
        {
            ObservableCollection<CropStateInfo> obvCropStateList = GetPointCloudCropStateNameList();
            bool bCropExist = findCurrentCrop();
            bool bCroppingExist = true;
            bool bIsEnabled = true;

            Selection selection = GetSelection();
            if (null != obvCropStateList)
            {
                if (null == m_CropStateList)
                {
                    m_CropStateList = new ObservableCollection<CropStateInfo>();
                }
                else
                {
                    m_CropStateList.Clear();
                }

                int nCurCrop = GetPointCloudCurrentCropStateName();
                foreach(CropStateInfo info in obvCropStateList)
                {
                    m_CropStateList.Add(info);
                }
                
                //Check if add New, Only After one has been added
                if (1 == obvCropStateList.Count && 0 == String.Compare(obvCropStateList[0].Name, SupportResourceUtil.GetString("ID_RB4411")) && 0 == nCurCrop)
                {
                    bIsEnabled = false;
                    if (!bCropExist)
                        bCroppingExist = false;
                }
                else if ((m_CropStateList.Count == nCurCrop) && (0 != String.Compare(obvCropStateList[0].Name, SupportResourceUtil.GetString("ID_RB4411"))))
                {
                    CropStateInfo alias = new CropStateInfo(SupportResourceUtil.GetString("ID_RB4411"));
                    m_CropStateList.Add(alias);
                }
                else if (-1 == nCurCrop)
                {
                    CropStateInfo nulstate = new CropStateInfo("");
                    m_CropStateList.Add(nulstate);
                    nCurCrop = 0;
                }

                // The combo box is enabled only for a single selected object while cropping is
                // reported to exist.
                if (null != selection && selection.Count == 1 && bCroppingExist)
                {
                    setCropStateComboEnabled(true);
                }
                else
                {
                    setCropStateComboEnabled(false);
                }

                // Save As follows whether any crop state exists, and Manage follows the
                // special-case check above.
                setCropStateSaveAsEnabled(bCropExist);
                setCropStateManageEnabled(bIsEnabled);

                OnPropertyChanged("CropStateList");
                // An index outside the list keeps the previous CropState, but CropState is still
                // notified.
                if (m_CropStateList.Count > nCurCrop)
                {
                    m_CropState = m_CropStateList[nCurCrop];
                }
                OnPropertyChanged("CropState");
            }
        }

        /// <summary>
        /// One lazily created command per info object; the Boundary getter below uses the same
        /// pattern.
        /// </summary>
        public StylizationTypeCommand Stylization
        {
            get
            {
                if (null == m_StylizationCommand)
                {
                    m_StylizationCommand = new StylizationTypeCommand();
                }
                return m_StylizationCommand;
            }
        }

        public BoundaryCommand Boundary
        {
            get
            {
                if (null == m_BoundaryCommand)
                {
                    m_BoundaryCommand = new BoundaryCommand();
                }
                return m_BoundaryCommand;
            }
        }

        /// <summary>
        /// Implements a command to change SetStylisationType.
        /// </summary>
        public class StylizationTypeCommand : ContextualCommand
        {
            /// <summary>
            /// Set the value of the StylisationType.
            /// </summary>
            /// <param name="parameter">The parameter of the command.</param>
            public override void Execute(object parameter)
            {
                // The command parameter's "CommandParameter" value is converted to the stylization
                // index. Locked-layer objects are removed and reported as in setCropShow, but here
                // the stylization is written whatever the excluded count is. The display is synced
                // in finally, so it runs after failures too.
                EvnoTec.ZaldeLix.ApplicationServices.Document doc = RibbonUpdataEngine.CurDoc();
                if (null != doc)
                {
                    int nValue = System.Convert.ToInt32(PropertyInfoBase.GetParameter(parameter, "CommandParameter"));
                    EvnoTec.ZaldeLix.ApplicationServices.DocumentLock docLock = null;
                    Transaction transaction = null;
                    try
                    {
                        docLock = doc.LockDocument();
                        transaction = doc.TransactionManager.StartTransaction();
                        if (0 < RibbonUpdataEngine.UIBindings.Collections.Selection.Count)
                        {
                            int nNum = 0;
                            PropertyInfoBase.RemoveObjectsOnLockedLayer(transaction, ref nNum);
                            PropertyInfoBase.ExcludeObjectMessageBox(0, nNum);

                            // The static setter resolves the current selection through Settings(),
                            // so it needs no instance.
                            PointCloudExPropertyInfo.SetPointCloudStylizationType(nValue);
                        }
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        RibbonUpdataEngine.NetExceptionProcess(ex);
                        transaction.Abort();
                    }
                    finally
                    {
                        if (transaction != null) transaction.Dispose();
                        if (docLock != null) docLock.Dispose();
                        Utils.SynchZcadDisplay();
                    }
                }
            }
        }

        public class BoundaryCommand : ContextualCommand
        {
            /// <summary>
            /// Set the value of the Boundary.
            /// </summary>
            /// <param name="parameter">The parameter of the command.</param>
            public override void Execute(object parameter)
            {
                // Maps the ribbon index back to the enum: 0 Always, 1 OnlyWhenSelected, 2
                // NoBoundary. Other numbers stay eInvalid, which setPointCloudBoundary ignores,
                // though the display is still synced. Text that fails to parse does nothing.
                PointCloudBoundary eValue;
                Int32 nValue = 0;
                bool bVal = PropertyInfoBase.TryParseInt32(System.Convert.ToString(PropertyInfoBase.GetParameter(parameter, "CommandParameter")), ref nValue);
                if (bVal)
                {
                    eValue = PointCloudBoundary.eInvalid;
                    switch (nValue)
                    {
                        case 0:
                            eValue = PointCloudBoundary.eAlways;
                            break;
                        case 1:
                            eValue = PointCloudBoundary.eOnlyWhenSelected;
                            break;
                        case 2:
                            eValue = PointCloudBoundary.eNoBoundary;
                            break;
                    }
                    PointCloudExPropertyInfo.setPointCloudBoundary(eValue);
                    Utils.SynchZcadDisplay();
                }
            }
        }

        /// <summary>
        /// Holds a crop state name.
        /// </summary>
        public class CropStateInfo
        {
            /// <summary>
            /// Set once by the constructor and exposed read-only, so entries act as immutable name
            /// holders.
            /// </summary>
            private String m_name;

            public CropStateInfo(String name)
            {
                m_name = name;
            }

            public String Name
            {
                get
                {
                    return m_name;
                }
            }
        }

        /// <summary>
        /// Equality uses SchemeName and GUID only and ignores IsVarious. setCurrentColorScheme
        /// relies on this to find the matching combo item.
        /// </summary>
        private class ColorSchemeInfo
        {
            private string m_SchemeName;
            private string m_GUID;
            private bool m_IsVarious;

            public override bool Equals(object obj)
            {
                ColorSchemeInfo obj1 = obj as ColorSchemeInfo;
                if (null != obj1)
                {
                    if (this.m_SchemeName == obj1.m_SchemeName && this.m_GUID == obj1.m_GUID)
                        return true;
                }

                return false;
            }

            public string SchemeName
            {
                get { return m_SchemeName; }
                set { m_SchemeName = value; }
            }

            public string GUID
            {
                get { return m_GUID; }
                set { m_GUID = value; }
            }

            public bool IsVarious
            {
                get { return m_IsVarious; }
                set { m_IsVarious = value; }
            }
        }

        //////////////////////////////////////////////////////////////////////////
        private NewDataItem m_CurrentColorScheme;
        /// <summary>
        /// setCurrentColorScheme branches on whether this collection is empty; the constructor
        /// creates it empty.
        /// </summary>
        private DataItemCollection m_ColorSchemes;
        private bool m_ColorSchemeEnabled;

        /// <summary>
        /// Ignores null, the current item, and items whose value is not a ColorSchemeInfo with a
        /// nonempty GUID. An accepted item writes its GUID to the point cloud settings before being
        /// cached, and the setter raises no notification.
        /// </summary>
        public NewDataItem CurrentColorScheme
        {
            get { return m_CurrentColorScheme; }
            set
            {
                if (value != null && value != m_CurrentColorScheme)
                {
                    ColorSchemeInfo info = value.Value as ColorSchemeInfo;
                    if (null != info && !String.IsNullOrEmpty(info.GUID))
                    {
                        setPointCloudColorScheme(info.GUID);
                        m_CurrentColorScheme = value;
                        Utils.SynchZcadDisplay();
                    }
                }
            }
        }

        /// <summary>
        /// Computed on each read: true only for exactly one selected object that is a point cloud.
        /// The refresh paths notify it explicitly.
        /// </summary>
        public bool IsSinglePointCloud
        {
            get
            {
                Selection selection = GetSelection();
                if (null == selection)
                    return false;

                return ((selection.Count == 1 && selection.ContainsOnly(Module1.PointCloud())) ? true : false);
            }
        }

        /// <summary>
        /// With an empty collection, a new item labelled with the scheme name wraps the info.
        /// Otherwise the first item whose info equals it becomes current; when none matches, the
        /// previous item stays, yet the change is still notified.
        /// </summary>
        private void setCurrentColorScheme(ColorSchemeInfo info)
        {
            if (m_ColorSchemes.Count == 0)//no selection
            {
                m_CurrentColorScheme = new NewDataItem(info.SchemeName, info);
                OnPropertyChanged("CurrentColorScheme");
            }
            else
            {
                foreach (NewDataItem item in m_ColorSchemes)
                {
                    if ((item.Value as ColorSchemeInfo).Equals(info))
                    {
                        m_CurrentColorScheme = item;
                        break;
                    }
                }
                OnPropertyChanged("CurrentColorScheme");
            }
        }

        public DataItemCollection ColorSchemes
        {
            get { return m_ColorSchemes; }
        }

        public bool ColorSchemeEnabled
        {
            get { return m_ColorSchemeEnabled; }
        }

        public void setColorSchemeEnabled(bool isEnabled)
        {
            if (isEnabled != m_ColorSchemeEnabled)
            {
                m_ColorSchemeEnabled = isEnabled;
                OnPropertyChanged("ColorSchemeEnabled");
            }
        }

        #region IDisposable Members
        /// <summary>
        /// Unsubscribes only when called with true, through the public Dispose.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveEventHandlers();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed because Dispose has already removed the event handlers.
            System.GC.SuppressFinalize(this);
        }
        #endregion
    
        // The selected point cloud's display settings, kept by the host per point cloud.
        private static HostPointCloudSettings Settings() { return Module1.zcGetPointCloudSettings(GetSelection() == null ? ObjectId.Null : GetSelection().OnlyId); }
        /// <summary>
        /// Each accessor calls Settings() again, so every read or write targets whatever the
        /// selection is at that moment, not the selection seen when the tab opened.
        /// </summary>
        private int getPointCloudLOD() { return Settings().Lod; }
        private int getPointCloudPointSize() { return Settings().PointSize; }
        private int GetPointCloudStylizationType() { return Settings().Stylization; }
        private static void SetPointCloudStylizationType(int value) { Settings().Stylization = value; }
        private bool GetPointCloudCropShow() { return Settings().CropShow; }
        private void SetPointCloudCropShow(bool value) { Settings().CropShow = value; }
        private bool GetPointCloudCroppingInvert() { return Settings().CroppingInvert; }
        private void SetPointCloudCroppingInvert(bool value) { Settings().CroppingInvert = value; }
        /// <summary>
        /// The crop count is the number of crop state names in the settings; findCurrentCrop tests
        /// it against zero.
        /// </summary>
        private int GetPointCloudCroppingCount() { return Settings().CropStates.Count; }
        /// <summary>
        /// Builds a new collection on each call, wrapping each crop state name in a CropStateInfo
        /// in settings order.
        /// </summary>
        private ObservableCollection<CropStateInfo> GetPointCloudCropStateNameList()
        {
            ObservableCollection<CropStateInfo> list = new ObservableCollection<CropStateInfo>();
            foreach (string name in Settings().CropStates)
                list.Add(new CropStateInfo(name));
            return list;
        }
        /// <summary>
        /// Index into the crop state names; updateCropStateList and the constructor treat -1 as no
        /// current state.
        /// </summary>
        private int GetPointCloudCurrentCropStateName() { return Settings().CurrentCropState; }
        /// <summary>
        /// Both GUID and SchemeName receive the same ColorScheme string, so comparisons in
        /// setCurrentColorScheme match on that one value.
        /// </summary>
        private void GetColorSchemeComboCurrentState(ref ColorSchemeInfo info) { info.GUID = Settings().ColorScheme; info.SchemeName = Settings().ColorScheme; }
        /// <summary>
        /// Reads the scheme from the settings and selects or creates the matching combo item
        /// through setCurrentColorScheme.
        /// </summary>
        private void updateColorScheme()
        {
            ColorSchemeInfo info = new ColorSchemeInfo();
            GetColorSchemeComboCurrentState(ref info);
            setCurrentColorScheme(info);
        }
        /// <summary>
        /// Stores the GUID as the selected point cloud's color scheme; CurrentColorScheme calls it
        /// before caching the item.
        /// </summary>
        private void setPointCloudColorScheme(string guid) { Settings().ColorScheme = guid; }
}
}
