/*
 * Backs the ribbon's contextual tab for underlays, exposing contrast, fade, on, monochrome, clip
 * and object snap for the current selection as bindable properties. The constructor classifies the
 * selection as only DWF, only PDF, only DGN or none, loads the fields through Initize, and
 * subscribes to document activation, object modification and selection changes; Dispose removes
 * those subscriptions. The handlers re-read the selection and push results through the set
 * methods, which raise PropertyChanged. The binding setters write back through setUnderlayProperty
 * inside a document lock and transaction. The static m_IsClosed and m_CurrentUnderlayType are
 * shared by all instances and read by the static isInUnderlayTab and isUnderlay.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.Internal;
using System.Collections.Specialized;


namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// 衬图功能区语境选项卡参数类
    /// </summary>
    public sealed unsafe partial class UnderlayPropertyInfo : PropertyInfoBase, IDisposable
    {

        //定义一个枚举来表示所属参数
        private enum UnderlayProperty
        {
            /// <summary>
            /// Values are cast to int for Utils.setDgnProperty, so members count from 0
            /// (DgnContrast 0, DgnFade 1, UnderlayIsOn 2, UnderlayIsMonochrome 3), and reordering
            /// them changes the codes sent.
            /// </summary>
            DgnContrast,      //代表Dgn对比度
            DgnFade,          //代表Dgn褪色度
            UnderlayIsOn,     //代表当前Underlay是否显示
            UnderlayIsMonochrome, //代表当前Dgn是否为单色显示
            PdfContrast,      // PDF对比度
            PdfFade,          // PDF褪色度
            DwfContrast,      // DWF对比度
            DwfFade           // DWF褪色度
        }

        //定义一个枚举表示选择的是哪一种Underlay
        public enum UnderlayType
        {
            /// <summary>
            /// isUnderlay casts a plain int to this enum, so the order fixes the codes: Dwf 0, Pdf
            /// 1, Dgn 2, None 3.
            /// </summary>
            Dwf,     // 当前选择的是DWF Underlay
            Pdf,     // 当前选择的是PDF Underlay
            Dgn,     // 当前选择的是DGN Underlay
            None     // 其他情况
        }

        //----------------Member Variables-------------------------
        private static bool m_IsClosed = true;
        /// <summary>
        /// Contrast and fade are kept as display strings: a number, the ID_RB4310 resource text
        /// when selected underlays differ, or null when nothing is selected.
        /// </summary>
        private string m_Contrast;      // 对比度
        private string m_Fade;          // 褪色度
        private Boolean m_ClipEnabled;  // Clip状态
        /// <summary>
        /// On and monochrome hold "True", "False" or null for mixed or unknown state, as produced
        /// by getIsMonochromeOn.
        /// </summary>
        private string m_On;           // On或Off状态
        private string m_Monochrome;   // 单色状态(true/false)

        //记录Underlay功能区对话框中选择状态
        private static UnderlayType m_CurrentUnderlayType = UnderlayType.None;
        
        //记录Osnap选择状态
        private bool m_Osnap;                               // DWF Osnap

        private bool m_IsActive;
        
        public UnderlayPropertyInfo()
        {
            UnderlayType underlayType = UnderlayType.None;

            // Checks run in the order DWF, PDF, DGN; a selection that mixes types, or holds
            // anything else, leaves the type None.
            Selection selection = GetSelection();
            if (selection.ContainsOnly(Utils.IsDwfUnderlay))
            {
                underlayType = UnderlayType.Dwf;
            }
            else if (selection.ContainsOnly(Utils.IsPdfUnderlay))
            {
                underlayType = UnderlayType.Pdf;
            }
            else if (selection.ContainsOnly(Utils.IsDgnUnderlay))
            {
                underlayType = UnderlayType.Dgn;
            }

            m_IsActive = true;
            // The type goes into the static field before Initize, so isUnderlay and
            // CurrentUnderType see it through any instance.
            m_CurrentUnderlayType = underlayType;
            Initize(m_CurrentUnderlayType);
            // The subscriptions come after the fields are loaded and stay until Dispose calls
            // RemoveEventHandlers, so an instance that is not disposed keeps receiving events.
            RibbonUpdataEngine.Instance().DocumentActivatedEvent += DocumentActivated;
            RibbonUpdataEngine.Instance().ObjectModifiedEvent += ObjectModified;
            GetSelection().CollectionChanged += this.SelectionChanged;
        }

        private void RemoveEventHandlers()
        {
            RibbonUpdataEngine.Instance().DocumentActivatedEvent -= DocumentActivated;
            RibbonUpdataEngine.Instance().ObjectModifiedEvent -= ObjectModified;
            GetSelection().CollectionChanged -= this.SelectionChanged;
        }

        public void Initize(UnderlayType type)
        {
            // Each underlay type reads its own object-snap system variable and then continues to
            // the shared reads below; None resets every field and returns before touching the
            // selection.
            switch (type)
            {
            case UnderlayType.Dwf:
                m_Osnap = (1 == getSysVarValue("DWFOSNAP"));
                break;
            case UnderlayType.Pdf:
                m_Osnap = (1 == getSysVarValue("PDFOSNAP"));
                break;
            case UnderlayType.Dgn:
                m_Osnap = (1 == getSysVarValue("DGNOSNAP"));
                break;
            case UnderlayType.None:
                m_Monochrome = "False";
                m_On = "False";
                m_ClipEnabled = false;
                m_Contrast = null;
                m_Fade = null;

                m_Osnap = false;
                return;
            default:
                break;
            }
            // The selection is fetched once for the reads below; clip stays enabled only for zero
            // or one selected object, and getContrast and getFade also store into m_Contrast and
            // m_Fade as they run.
            Selection selection = GetSelection();
            //更新Monochrome
            m_Monochrome = getIsMonochromeOn(selection, UnderlayProperty.UnderlayIsMonochrome);
            //更新On
            m_On = getIsMonochromeOn(selection, UnderlayProperty.UnderlayIsOn);
            //更新 Clip enable
            m_ClipEnabled = (selection.Count < 2);
            //更新对比度
            m_Contrast = getContrast(selection);
            //更新褪色度
            m_Fade = getFade(selection);

        }

        /// <summary>
        /// Maps a type to the same system variable names that Initize and setUnderlayOsnap read;
        /// None gives null.
        /// </summary>
        public string getCurentOsnapName(UnderlayType type)
        {
            switch (type)
            {
            case UnderlayType.Dwf:
                return "DWFOSNAP";
            case UnderlayType.Pdf:
                return "PDFOSNAP";
            case UnderlayType.Dgn:
                return "DGNOSNAP";
            default:
                break;
            }
            return null;
        }

        //获取系统变量值。
        public short getSysVarValue(string name)
        {
            // Convert.ToInt16 turns a null value into 0 and throws when the value cannot be
            // converted or lies outside the Int16 range; callers treat only 1 as on.
            return Convert.ToInt16(Application.GetSystemVariable(name));
        }

        private string getIsMonochromeOn(Selection selection, UnderlayProperty underlayProperty)
        {
            int checkFalse = 0;
            int checkTrue = 0;

            ObjectId[] ids = selection.GetObjectIds();

            // A single selected object is answered directly with "True" or "False", or with null
            // when its id is not valid.
            if (1 == ids.Length)
            {
                ObjectId obId = ids[0];
                if (obId.IsValid == false)
                {
                    return null;
                }
                if (UnderlayProperty.UnderlayIsMonochrome == underlayProperty)
                {
                    return (Utils.getIsMonochrome(obId)).ToString();
                }
                else if (UnderlayProperty.UnderlayIsOn == underlayProperty)
                {
                    return (Utils.getIsOn(obId)).ToString();
                }
            }

            // With several objects, invalid ids are skipped and each of the rest is counted as
            // true or false.
            for (int i = 0; i < ids.Length; ++i)
            {
                ObjectId objId;
                objId = ids[i];

                if (false == objId.IsValid)
                    continue;

                if (UnderlayProperty.UnderlayIsMonochrome == underlayProperty)
                {
                    if (Utils.getIsMonochrome(objId))
                    {
                        checkTrue++;
                    }
                    else if (false == Utils.getIsMonochrome(objId))
                    {
                        checkFalse++;
                    }
                }
                else if (UnderlayProperty.UnderlayIsOn == underlayProperty)
                {
                    if (Utils.getIsOn(objId))
                    {
                        checkTrue++;
                    }
                    else if (false == Utils.getIsOn(objId))
                    {
                        checkFalse++;
                    }
                }
            }

            // 同种状态衬图有多个,显示相同状态。
            if (checkTrue > 0)
            {
                // All true gives "True", all false gives "False", and any mix gives null; for
                // example, three underlays of which two are monochrome give null.
                if (0 == checkFalse)
                {
                    return true.ToString();
                }
                else if (checkFalse > 0)
                {
                    // 状态不统一，不显示任何值。
                    return null;
                }
            }
            else if ((0 == checkTrue) && (checkFalse > 0))
            {
                return false.ToString();
            }
            // Reached when no id was counted, such as an empty selection or one whose ids are all
            // invalid.
            return null;
        }

        //设置Underlay属性 
        private void setUnderlayProperty(Selection selection, UnderlayProperty underlayProperty, int value)
        {
            // Writes happen only when both a drawing and a document are current; otherwise the
            // call does nothing and no PropertyChanged is raised.
            if (null != RibbonUpdataEngine.CurDwg())
            {
                Document doc = RibbonUpdataEngine.CurDoc();
                if (null != doc)
                {
                    DocumentLock lockDoc = null;
                    Transaction trans = null;
                    try
                    {
                        // The document is locked before the transaction starts, and the finally
                        // block disposes them in the reverse order, the transaction before the
                        // lock.
                        lockDoc = doc.LockDocument();
                        trans = doc.TransactionManager.StartTransaction();

                        if (0 < selection.Count)
                        {
                            // Ids come from the transaction-aware GetObjectIds overload; invalid
                            // ones are skipped, and the property goes to Utils.setDgnProperty as
                            // its int code, such as 2 for UnderlayIsOn.
                            ObjectId[] ids = selection.GetObjectIds(trans, Selection.NonEditableType.All, true);
                            for (int i = 0; i < ids.Length; ++i)
                            {
                                ObjectId objId = ids[i];
                                if (false == objId.IsValid)
                                    continue;
                                Utils.setDgnProperty(objId, (int)underlayProperty, value);
                            }

                            if ((UnderlayProperty.UnderlayIsOn == underlayProperty) || (UnderlayProperty.UnderlayIsMonochrome == underlayProperty))
                            {
                                // With several objects, the stored On and Monochrome strings may
                                // no longer match, so both are announced for bindings to re-read;
                                // the fields themselves are not recomputed here.
                                if (selection.Count > 1)
                                {
                                    // 重新刷新Monochrome 和 On
                                    OnPropertyChanged("On");
                                    OnPropertyChanged("Monochrome");
                                }
                            }
                        }
                        // Commit runs even when nothing was selected, and the display sync follows
                        // it so that committed values are shown.
                        trans.Commit();
                        // 刷新Zcad界面
                        Utils.SynchZcadDisplay();

                    }
                    catch (Exception ex)
                    {
                        // Errors are handed to RibbonUpdataEngine.NetExceptionProcess and not
                        // rethrown, so the binding setters that called this still go on to store
                        // their new field value.
                        RibbonUpdataEngine.NetExceptionProcess(ex);
                        // If StartTransaction itself threw, trans is still null here, so Abort
                        // is skipped.
                        if (trans != null)
                        {
                            trans.Abort();
                        }
                    }
                    finally
                    {
                        if (trans != null)
                        {
                            trans.Dispose(); 
                        }
                        if (lockDoc != null)
                        {
                            lockDoc.Dispose(); 
                        }
                    }
                }
            }
        }

        //-----------Public Non Data-Bind Property-------------------------
        public string getContrast(Selection selection)
        {

            // An empty selection returns null and leaves m_Contrast untouched.
            if (0 == selection.Count)
            {
                return null;
            }
            bool isMultiObj = selection.Count > 1;
            bool isSingleObj = (1 == selection.Count);

            // Only the first object's contrast supplies the number; with several objects,
            // IsContrastEqual chooses between that number and the ID_RB4310 text, so 40 and 40
            // show "40" while 40 and 60 show the resource text.
            int value = Utils.getContrast(selection.GetObjectIds()[0]);
            string errString;
            errString = SupportResourceUtil.GetString("ID_RB4310");
            string str = value.ToString();

            if (isMultiObj)
            {
                if (IsContrastEqual(selection))
                {
                    m_Contrast = str;
                }
                else
                    m_Contrast = errString;
            }
            else if (isSingleObj)
            {
                m_Contrast = str;
            }

            // The value is also stored in m_Contrast, so a following setContrast(getContrast(...))
            // usually finds nothing changed; setContrast raises PropertyChanged anyway.
            return m_Contrast;
        }

        public string getFade(Selection selection)
        {
            if (0 == selection.Count)
            {
                return null;
            }
            bool isMultiObj = selection.Count > 1;
            bool isSingleObj = (1 == selection.Count);

            // Follows the same scheme as getContrast, using Utils.getFade, IsFadeEqual and m_Fade.
            int value = Utils.getFade(selection.GetObjectIds()[0]);
            string errString = SupportResourceUtil.GetString("ID_RB4310");
            string str = value.ToString();

            if (isMultiObj)
            {
                if (IsFadeEqual(selection))
                {
                    m_Fade = str;
                }
                else
                    m_Fade = errString;
            }
            else if (isSingleObj)
            {
                m_Fade = str;
            }

            return m_Fade;
        }

        // 事件函数
        //-----------event function------------------------
        public void DocumentActivated(System.Object sender, DocumentCollectionEventArgs e)
        {
            // The activated document is passed as the sender; unless it is a Selection,
            // updateUnderlayTab falls back to GetSelection().
            updateUnderlayTab(e.Document, null);
        }

        public void ObjectModified(System.Object sender, ObjectEventArgs e)
        {
            // While RibbonUpdataEngine.NoNeedRefreshSelection is set, the handler does nothing and
            // all fields and m_IsClosed keep their values.
            if (!RibbonUpdataEngine.NoNeedRefreshSelection)
            {
                Selection selection = GetSelection();
                if (selection != null && 0 != selection.Count)
                {
                    // Unlike updateUnderlayTab, this path does not require the selection to hold
                    // only underlays, and an empty selection does not reset m_CurrentUnderlayType.
                    m_IsClosed = false;

                    //DWF、PDF、DGN类型衬图所具有的Osnap状态均不同，更新Osnap，其中setUnderlayOsnap
                    //函数中包含更新m_CurrentUnderlayType
                    if (!setUnderlayOsnap(selection))
                    {
                        //更新Monochrome
                        setMonochrome(getIsMonochromeOn(selection, UnderlayProperty.UnderlayIsMonochrome));

                        //更新On
                        setOn(getIsMonochromeOn(selection, UnderlayProperty.UnderlayIsOn));

                        //更新 Clip enable
                        setClipEnabled(1 >= selection.Count ? true : false);

                        // 更新对比度
                        setContrast(getContrast(selection)); // dgn

                        // 更新褪色度
                        setFade(getFade(selection));
                    }
                }
                else
                {
                    m_IsClosed = true;
                }
            }
        }

        public void SelectionChanged(System.Object sender, NotifyCollectionChangedEventArgs e)
        {
            updateUnderlayTab(sender, e);
        }

        public void updateUnderlayTab(System.Object sender, NotifyCollectionChangedEventArgs e)
        {
            if(!RibbonUpdataEngine.NoNeedRefreshSelection)
            {
                // A Selection sender comes from the selection's CollectionChanged; any other
                // sender falls back to GetSelection().
                Selection selection = sender as Selection;
                if (selection == null)
                {
                    selection = GetSelection();
                }

                // When setUnderlayOsnap matches none of its three single-type checks, m_IsClosed
                // is still cleared, but the fields and m_CurrentUnderlayType keep their previous
                // values.
                if (selection != null && 0 != selection.Count && selection.ContainsOnly(Utils.IsUnderlayFilter))
                {
                    m_IsClosed = false;

                    //DWF、PDF、DGN类型衬图所具有的Osnap状态均不同，更新Osnap，其中setUnderlayOsnap
                    //函数中包含更新m_CurrentUnderlayType
                    if (!setUnderlayOsnap(selection))
                    {
                        //更新Monochrome
                        setMonochrome(getIsMonochromeOn(selection, UnderlayProperty.UnderlayIsMonochrome));

                        //更新On
                        setOn(getIsMonochromeOn(selection, UnderlayProperty.UnderlayIsOn));

                        //更新 Clip enable
                        setClipEnabled(1 >= selection.Count ? true : false);

                        // 更新对比度
                        setContrast(getContrast(selection)); // dgn

                        // 更新褪色度
                        setFade(getFade(selection));
                    }
                }
                else
                {
                    // Anything else, including an empty selection, marks the tab closed and sets
                    // the type to None.
                    m_CurrentUnderlayType = UnderlayType.None;
                    m_IsClosed = true;
                }
            }
        }

        public static bool isInUnderlayTab()
        {
            // True only while the tab is open and RibbonUpdataEngine.NoNeedRefreshSelection is
            // set.
            return ((false == m_IsClosed) && (RibbonUpdataEngine.NoNeedRefreshSelection)) ? true : false;
        }

        public static bool isUnderlay(int underlayName)
        {
            // The int is cast to UnderlayType, so 0 asks about DWF, 1 about PDF, 2 about DGN and 3
            // about None.
            return ((UnderlayType)underlayName == m_CurrentUnderlayType) ? true : false;
        }


        //-----------Public Binding Properties-------------------
        //***************Contrast*****************
        public string Contrast
        {
           // Get方便wpf refresh
            get
            {
                return m_Contrast;
            }
            set
            {
                int newValue = 0;
                // Text that does not parse as an integer is ignored, so nothing is written and
                // m_Contrast keeps its old value; otherwise DgnContrast is written to the
                // selection before the field is updated.
                if (string2int(value, ref newValue))
                {
                    setUnderlayProperty(GetSelection(), UnderlayProperty.DgnContrast, newValue);
                    m_Contrast = value;
                }
            }
        }
        //set方法见于ObjectID SystemEvent Of_set方法
        public void setContrast(string value)
        {
            // string.Compare treats two nulls as equal; the field changes only on a difference,
            // but PropertyChanged is raised on every call, since getContrast has usually stored
            // the same value already.
            if (0 != string.Compare(value, m_Contrast))
            {
                m_Contrast = value;
            }
            OnPropertyChanged("Contrast");
        }
        //***************Fade*****************
        public string Fade
        {
            //方便wpf refresh
            get
            {
                return m_Fade;
            }
            set
            {
                int newValue = 0;
                if (string2int(value, ref newValue))
                {
                    setUnderlayProperty(GetSelection(), UnderlayProperty.DgnFade, newValue);
                    m_Fade = value;
                }
            }
        }
        //set方法见于ObjectID SystemEvent Of_set方法
        public void setFade(string value)
        {
            // As in setContrast, PropertyChanged for Fade is raised on every call.
            if (0 != string.Compare(value, m_Fade))
            {
                m_Fade = value;
            }
            OnPropertyChanged("Fade");
        }

        //***************On*****************
        public string On
        {
            get
            {
                return m_On;
            }
            set
            {
                // The field takes the new text before parsing, so a value that string2bool rejects
                // is stored but never written; accepted values are sent as 1 or 0.
                m_On = value;
                int onOff;
                Boolean flag = false;
                if (string2bool(value, ref flag))
                {
                    onOff = flag ? 1 : 0;
                    setUnderlayProperty(GetSelection(), UnderlayProperty.UnderlayIsOn, onOff);
                }
            }
        }
        //set方法见于ObjectID SystemEvent Of_set方法
        public void setOn(string isChecked)
        {
            // Unlike setContrast, PropertyChanged is raised only when the string actually changes.
            if (0 != string.Compare(isChecked, m_On))
            {
                m_On = isChecked;
                OnPropertyChanged("On");
            }
        }

        //***************Monochrome*****************
        public string Monochrome
        {
            get
            {
                return m_Monochrome;
            }
            set
            {
                // Same order as On: the text is stored first and written as 1 or 0 only when
                // string2bool accepts it.
                m_Monochrome = value;
                int isMonochrome;
                Boolean flag = false;
                if (string2bool(value, ref flag))
                {
                    isMonochrome = flag ? 1 : 0;
                    setUnderlayProperty(GetSelection(), UnderlayProperty.UnderlayIsMonochrome, isMonochrome);
                }
            }
        }
        //set方法见于ObjectID SystemEvent Of_set方法
        public void setMonochrome(string isChecked)
        {
            if (0 != string.Compare(isChecked, m_Monochrome))
            {
                m_Monochrome = isChecked;
                OnPropertyChanged("Monochrome"); 
            }
        }

        //***************UnderlayType*****************
        public static UnderlayType CurrentUnderType
        {
            get
            {
                return m_CurrentUnderlayType;
            }
        }

        //***************Osnap*****************
        public bool Osnap
        {
            get{  return m_Osnap; }
        }

        public void setOsnap(bool isChecked)
        {
            if (isChecked != m_Osnap)
            {
                m_Osnap = isChecked;
                OnPropertyChanged("Osnap");
            }
        }

        public bool setUnderlayOsnap(Selection selection)
        {
            //DWF类型衬图
            if (selection.ContainsOnly(Utils.IsDwfUnderlay))
            {
                // Besides the Osnap value, each branch updates the shared m_CurrentUnderlayType,
                // which is why callers run this before the other refreshes.
                m_CurrentUnderlayType = UnderlayType.Dwf;
                bool isChecked = (1 == getSysVarValue("DWFOSNAP"));
                setOsnap(isChecked);
                // False means the selection was of one underlay type and the caller should go on
                // refreshing the other fields.
                return false;
            }
            // PDF类型衬图
            else if (selection.ContainsOnly(Utils.IsPdfUnderlay))
            {
                m_CurrentUnderlayType = UnderlayType.Pdf;
                bool isChecked = (1 == getSysVarValue("PDFOSNAP"));
                setOsnap(isChecked);
                return false;
            }
            // DGN类型衬图
            else if (selection.ContainsOnly(Utils.IsDgnUnderlay))
            {
                m_CurrentUnderlayType = UnderlayType.Dgn;
                bool isChecked = (1 == getSysVarValue("DGNOSNAP"));
                setOsnap(isChecked);
                return false;
            }

            // True means no single type matched; m_CurrentUnderlayType and m_Osnap stay unchanged,
            // and callers skip the rest of the refresh.
            return true;
        }

        //***************ClipState*****************
        public Boolean ClipEnabled
        {
            get{  return m_ClipEnabled;}
        }
        public void setClipEnabled(Boolean isEnabled)
        {
            if (isEnabled != m_ClipEnabled)
            {
                m_ClipEnabled = isEnabled;
                OnPropertyChanged("ClipEnabled");
            }
        }
        //----------------Dispose---------------
        //以下代码添加此块是为了正确实现可释放模式。
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the event subscriptions are released; while they remain, the engine's and
                // the selection's events keep references to this instance.
                RemoveEventHandlers();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    
    
        /// <summary>
        /// True when every selected underlay has the first one's contrast.
        /// </summary>
        private bool IsContrastEqual(Selection selection)
        {
            return IsValueEqual(selection, Utils.getContrast);
        }

        private bool IsFadeEqual(Selection selection)
        {
            return IsValueEqual(selection, Utils.getFade);
        }

        /// <summary>
        /// True when every selected underlay reads as the first one does; the first is read once.
        /// </summary>
        private static bool IsValueEqual(Selection selection, Func<ObjectId, int> read)
        {
            ObjectId[] ids = selection.GetObjectIds();
            // Zero or one object counts as equal.
            if (ids.Length < 2)
                return true;
            int first = read(ids[0]);
            // Each later object's value is compared with the first, and the loop stops at the
            // first mismatch, so 50, 50, 70 returns false on reaching 70.
            for (int i = 1; i < ids.Length; ++i)
            {
                if (read(ids[i]) != first)
                    return false;
            }
            return true;
        }
}
}
