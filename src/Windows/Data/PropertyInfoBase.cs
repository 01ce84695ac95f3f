/*
 * Gives ribbon property panels a shared base: static helpers parse string command parameters, read
 * and write system variables through RibbonUpdataEngine.UIBindings, and build per-document combo
 * lists of a drawing's named entries. RemoveObjectsOnLockedLayer and RemoveLockedObjects each run
 * inside a caller's transaction, count the selected objects they exclude, and reset the implied
 * selection to the rest; ExcludeObjectMessageBox then turns those two counts into one warning.
 * Instances implement INotifyPropertyChanged so subclasses can raise change notifications for
 * bound properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Markup;
using System.ComponentModel;
using System.Reflection;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Colors;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.ApplicationServices;

using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    public class PropertyInfoBase : INotifyPropertyChanged
    {
        public static EvnoTec.ZaldeLix.EditorInput.SelectionSetUniformInfos ImpliedSelUniformInfos = new EvnoTec.ZaldeLix.EditorInput.SelectionSetUniformInfos();

        #region pub static methods
        /// <summary>
        /// Parses an integer parameter of a ribbon command; false leaves value as it was.
        /// </summary>
        public static bool string2int(string str, ref int value)
        {
            int result;
            // Invariant culture with NumberStyles.Integer accepts surrounding whitespace and a
            // leading sign, so " -12 " gives -12, while "1,000" or "12.5" fail and value keeps its
            // old contents.
            if (int.TryParse(str, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out result))
            {
                value = result;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Parses a boolean parameter: "true"/"false" or a number (non-zero is true).
        /// </summary>
        public static bool string2bool(string str, ref bool value)
        {
            bool result;
            // bool.TryParse ignores case and surrounding whitespace, so "TRUE" or " false "
            // succeed here before the numeric fallback is tried.
            if (bool.TryParse(str, out result))
            {
                value = result;
                return true;
            }
            int number = 0;
            // Numeric fallback: "2" or "-1" give true, "0" gives false; text such as "yes" fails
            // both parses and returns false with value unchanged.
            if (string2int(str, ref number))
            {
                value = number != 0;
                return true;
            }
            return false;
        }

        public static bool TryParseInt16(string str, ref short value)
        {
            short result;
            // A number outside the short range, such as "40000", fails the parse, so value is left
            // as it was.
            if (short.TryParse(str, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out result))
            {
                value = result;
                return true;
            }
            return false;
        }

        public static bool TryParseInt32(string str, ref int value)
        {
            return string2int(str, ref value);
        }

        /// <summary>
        /// A combo's items for the current document (the one being activated, during a switch),
        /// kept per document: the named entries of the document's table (layers, linetypes, styles, views, ...) with its current entry.
        /// </summary>
        protected static DataItemCollection CreateDocCollection(string id)
        {
            NewDataItem current = null;
            // The first build fills both the item list and the matching current item, so the
            // collection starts with its selection already set.
            DocDataItemCollection collection = new DocDataItemCollection(BuildDocItems(id, ref current));
            collection.SetCurrentItem(current, false);
            // TryGetValue writes the out field even on a miss, so an id with no entry in
            // mCurrentSysvars leaves mSysvarName null.
            mCurrentSysvars.TryGetValue(id, out collection.mSysvarName);
            // The delegate captures id, so each later refresh rebuilds the list for the same table
            // from whatever document is current then, and returns the new current item through the
            // ref parameter.
            collection.UpdateCurrentlist += delegate (ref NewDataItem item) { return BuildDocItems(id, ref item); };
            return collection;
        }

        /// <summary>
        /// The system variable that holds the drawing's current entry, by the combo's name.
        /// </summary>
        private static readonly Dictionary<string, string> mCurrentSysvars = new Dictionary<string, string>
        {
            { "Layers", "CLAYER" }, { "Linetypes", "CELTYPE" }, { "LineWeights", "CELWEIGHT" }, { "PlotStyles", "CPLOTSTYLE" },
            { "TextStyles", "TEXTSTYLE" }, { "DimensionStyles", "DIMSTYLE" }, { "MLeaderStyles", "CMLEADERSTYLE" }, { "TableStyles", "CTABLESTYLE" }
        };

        private static unsafe List<NewDataItem> BuildDocItems(string id, ref NewDataItem current)
        {
            List<NewDataItem> items = new List<NewDataItem>();
            // During a document switch CurDoc gives the document being activated; only when it is
            // null does the active MDI document serve instead.
            EvnoTec.ZaldeLix.ApplicationServices.Document doc = RibbonUpdataEngine.CurDoc() ?? EvnoTec.ZaldeLix.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            // With no document at all the list is empty and current keeps the value the caller
            // passed in.
            if (doc == null)
                return items;
            string currentName;
            string[] names = Module1.zcdbGetNamedEntries(doc.Database, id, out currentName);
            // Reset before matching so that a stale item from an earlier build is never kept as
            // current when no name matches.
            current = null;
            foreach (string name in names)
            {
                NewDataItem item = new NewDataItem(name, name);
                items.Add(item);
                // The match ignores case and only the first match wins, so with names "Walls" and
                // "WALLS" and current name "walls" the item for "Walls" becomes current.
                if (current == null && string.Compare(name, currentName, true) == 0)
                    current = item;
            }
            return items;
        }
        public static Color CurrentLayerColor;
        public static Color CurrentUseCurrentColor;
        static Selection mSelection;
        public static Selection GetSelection()
        {
            // The binding's selection object is fetched once and cached for every later call; it
            // is fetched again only while the cached value is still null.
            if (mSelection == null)
            {
                mSelection = RibbonUpdataEngine.UIBindings.Collections.Selection;
            }
            return mSelection;
        }
        public static object GetSystemVariable(String sysname)
        {
            object Value;
            try
            {
                SystemVariable sysVar = RibbonUpdataEngine.UIBindings.SystemVariables[sysname];
                Value = sysVar.Value;
                return Value;
            }
            catch (System.Exception ex)
            {
                // Any failure, such as an unknown name, goes to the engine's exception handler and
                // the method returns null, so callers cannot tell a failure from a null value.
                RibbonUpdataEngine.NetExceptionProcess(ex);
            }
            return null;
        }
        public static void SetSystemVariable(String sysname, object value)
        {
            try
            {
                SystemVariable sysVar = RibbonUpdataEngine.UIBindings.SystemVariables[sysname];
                sysVar.Value = value;
            }
            catch (System.Exception ex)
            {
                // Errors on write are handled the same way and not rethrown, so a rejected value
                // leaves the variable unchanged without telling the caller.
                RibbonUpdataEngine.NetExceptionProcess(ex);
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        public virtual event PropertyChangedEventHandler PropertyChanged;
        public virtual void OnPropertyChanged(string info)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot leave a null delegate to be invoked.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(info));
            }
        }

        #region
        /// <summary>
        /// Empty hook with no arguments, for subclasses to override when they refresh all their
        /// bound values at once.
        /// </summary>
        public virtual void OnPropertyChanged()
        {
        }
        #endregion

        #region for handle noneditable checkbox's value
        public static object GetParameter(object parameter, string str)
        {
            // The default is a boxed int 0, so a missing property reads as an unchecked value; for
            // "ZcadColor", "Id" and "Name" the default is null instead, so GetParameter(obj,
            // "Name") on an object with no Name property returns null while "Width" returns 0.
            object value = (object)0;
            if (String.Compare(str, "ZcadColor", false) == 0 ||
                String.Compare(str, "Id", false) == 0 ||
                String.Compare(str, "Name", false) == 0)
                value = null;
            try
            {
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(parameter);
                // The property lookup ignores case, although the default chosen above compares the
                // names with case.
                PropertyDescriptor propertyDes = properties.Find(str, true);
                if (propertyDes != null)
                {
                    value = propertyDes.GetValue(parameter);
                }
            }
            catch (System.Exception ex)
            {
                RibbonUpdataEngine.NetExceptionProcess(ex);
            }
            return value;
        }
        #endregion

        #region for onlockedlayer objects
        public static void RemoveObjectsOnLockedLayer(Transaction tr, ref int nObjectsOnLockedLayerCounts)
        {
            // Both outputs stay as the caller set them when the selection is empty or there is no
            // current document.
            if (null != GetSelection() && 0 < GetSelection().Count)
            {
                EvnoTec.ZaldeLix.ApplicationServices.Document doc = RibbonUpdataEngine.CurDoc();
                if (null != doc)
                {
                    ObjectId[] SelObjArry = GetSelection().GetObjectIds();
                    List<ObjectId> lockedLayerObjIDs = lockedLayerObjIDs = new List<ObjectId>();

                    int failedCount = 0;
                    foreach (ObjectId objID in SelObjArry)
                    {
                        try
                        {
                            // Opening for write is how a locked layer shows up: the open throws
                            // with ErrorStatus.OnLockedLayer, and the object is left out of the
                            // list.
                            Entity pEnt = (Entity)tr.GetObject(objID, OpenMode.ForWrite);
                            if (pEnt != null)
                            {
                                lockedLayerObjIDs.Add(objID);
                            }
                        }
                        catch (EvnoTec.ZaldeLix.Runtime.Exception ex)
                        {
                            // Other runtime errors are caught as well but not counted, so such an
                            // object is dropped from the new selection while the reported count
                            // stays lower.
                            if (ErrorStatus.OnLockedLayer == ex.ErrorStatus)
                            {
                                failedCount++;
                            }
                        }
                    }

                    // The implied selection is replaced only when at least one object failed on a
                    // locked layer; otherwise the current selection is left untouched.
                    if (failedCount > 0)
                    {
                        doc.Editor.SetImpliedSelection(lockedLayerObjIDs.ToArray());
                    }

                    // output value
                    nObjectsOnLockedLayerCounts = failedCount;
                }
            }
        }

        public static void ExcludeObjectMessageBox(int iNumOfLockedObjects, int iNumOfObjectsOnLockedLayer)
        {
            string MsgBoxContent = "";
            string MsgBoxTitle = MsgBoxContent;
            string errorMsg = MsgBoxContent;
            string strTemp;

            // Three cases: both counts positive gives two lines under the fixed title, one
            // positive count gives a single line under its own resource title, and both zero shows
            // nothing.
            if (iNumOfLockedObjects > 0)
            {
                if (iNumOfObjectsOnLockedLayer > 0)
                {
                    //All locked objects and locked layer test failed
                    MsgBoxTitle = "ZALDELIX";
                    // output the first mesg string
                    string strTemp1 = SupportResourceUtil.GetString("ID_RB3821");
                    string strTemp2 = SupportResourceUtil.GetString("ID_RB3826");
                    // The same format resource fills in the count for both lines, so it takes the
                    // number as its only argument.
                    MsgBoxContent += strTemp1 + String.Format(strTemp2, iNumOfObjectsOnLockedLayer);
                    // output the second mesg string
                    MsgBoxContent += "\n";
                    strTemp = SupportResourceUtil.GetString("ID_RB4311");
                    MsgBoxContent += strTemp + String.Format(strTemp2, iNumOfLockedObjects);
                }
                else
                {
                    //All locked objects operate failed
                    MsgBoxTitle += SupportResourceUtil.GetString("ID_RB4312");
                    // output the first mesg string
                    string strTemp1 = SupportResourceUtil.GetString("ID_RB4311");
                    string strTemp2 = SupportResourceUtil.GetString("ID_RB3826");
                    MsgBoxContent += strTemp1 + String.Format(strTemp2, iNumOfLockedObjects);
                }
            }
            else if (iNumOfObjectsOnLockedLayer > 0)
            {
                //All locked layer operate failed
                MsgBoxTitle += SupportResourceUtil.GetString("ID_RB3827");
                // output the first mesg string
                string strTemp1 = SupportResourceUtil.GetString("ID_RB3821");
                string strTemp2 = SupportResourceUtil.GetString("ID_RB3826");
                MsgBoxContent += strTemp1 + String.Format(strTemp2, iNumOfObjectsOnLockedLayer);
            }
            else
            {
                return;
            }

            System.Windows.Forms.MessageBox.Show(MsgBoxContent, MsgBoxTitle, System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Exclamation);
        }
        #endregion

        #region for locked objects(with extand data)
        public static void RemoveLockedObjects(Transaction tr, ref int nLocedEntCounts)
        {
            if (null != GetSelection() && 0 < GetSelection().Count)
            {
                EvnoTec.ZaldeLix.ApplicationServices.Document doc = RibbonUpdataEngine.CurDoc();
                if (null != doc)
                {
                    ObjectId[] SelObjArry = GetSelection().GetObjectIds();
                    List<ObjectId> lockedLayerObjIDs = lockedLayerObjIDs = new List<ObjectId>();

                    int failedCount = 0;
                    MInsertBlock pMIB = null;
                    foreach (ObjectId objID in SelObjArry)
                    {
                        pMIB = null;
                        ObjectId Temp = objID;
                        try
                        {
                            // The as-cast makes every object that is not an MInsertBlock null, and
                            // such objects, along with any that fail to open, stay in the
                            // selection.
                            pMIB = tr.GetObject(objID, OpenMode.ForRead) as MInsertBlock;
                        }
                        catch (System.Exception e)
                        {
                            RibbonUpdataEngine.NetExceptionProcess(e);
                        }
                        if (null != pMIB)
                        {
                            string appName = "abc";
                            ResultBuffer rbList = pMIB.GetXDataForApplication(appName);
                            // An MInsertBlock with no XData under this application name stays
                            // selected; one that carries it is counted and left out.
                            if (null == rbList)
                            {
                                lockedLayerObjIDs.Add(Temp);
                            }
                            else
                            {
                                failedCount++;
                            }
                        }
                        else
                        {
                            lockedLayerObjIDs.Add(Temp);
                        }

                    }

                    // As with locked layers, the selection is replaced only when some object was
                    // excluded, and the count is written only when a selection and document exist.
                    if (failedCount > 0)
                    {
                        doc.Editor.SetImpliedSelection(lockedLayerObjIDs.ToArray());
                    }

                    // output value
                    nLocedEntCounts = failedCount;
                }
            }
        }
        #endregion

        public static Color GetColorFromColorDialog(Color defCol, bool bIncludeByBlockByLayer)
        {
            // The dialog opens with defCol preselected; the ByBlock and ByLayer choices are
            // offered only when asked for.
            ColorDialog clrDlg = new ColorDialog();
            clrDlg.Color = defCol;
            clrDlg.IncludeByBlockByLayer = bIncludeByBlockByLayer;
            if (System.Windows.Forms.DialogResult.OK == clrDlg.ShowDialog())
            {
                return clrDlg.Color;
            }
            // Null means the user cancelled, so callers should keep their old color.
            return null;
        }

        public static bool GetTileMode()
        {
            // True only when TILEMODE is 1; any other value gives false.
            if (1 == Convert.ToInt16(RibbonUpdataEngine.UIBindings.SystemVariables["TILEMODE"].Value))
                return true;

            return false;
        }

        public static int CurrentUnitMode()
        {
            // Unlike GetSystemVariable, these readers do not catch anything, so an exception from
            // the lookup or from the conversion to int reaches the caller.
            return Convert.ToInt32(RibbonUpdataEngine.UIBindings.SystemVariables["UNITMODE"].Value);
        }
        public static int CurrentUnitsType()
        {
            return Convert.ToInt32(RibbonUpdataEngine.UIBindings.SystemVariables["LUNITS"].Value);
        }
        public static int CurrentUnitsPrecision()
        {
            return Convert.ToInt32(RibbonUpdataEngine.UIBindings.SystemVariables["LUPREC"].Value);
        }
        #endregion
    }
}
