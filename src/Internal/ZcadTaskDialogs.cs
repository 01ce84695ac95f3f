/*
 * Collects task dialog ids and a few helpers that show some of those dialogs. Every helper follows
 * the same path. It asks Source for the cached Uri of the TaskDialogs.xaml resource and fills a
 * string-to-string dictionary with the values for the dialog. It then passes the Uri, an id string
 * and the dictionary to TaskDialog.CreateFromFile, and shows any dialog that comes back over a
 * parent window handle. Helpers that return an int hand back Show's value, or -1 when nothing was
 * shown.
 */
using System;
using System.Collections.Generic;
using EvnoTec.Windows;
using EvnoTec.ZaldeLix.ApplicationServices.Core;
using EvnoTec.ZaldeLix.Windows;

namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    /// Has no instance state: every member is static and callers reach it through the class name.
    /// The class itself is not declared static, so an instance can still be created, but any
    /// instance would share the same static fields as every other caller.
    /// </summary>
    public class ZcadTaskDialogs
    {
        #region Members
        // Uri of the taskdialog xaml file.
        private static System.Uri mSource;
        #endregion

        #region Methods
        /// <summary>
        /// This method is used to get taskdialogs' xaml file resource.
        /// </summary>
        /// <returns> a uri. It can be used to create taskdialog by calling 
        /// TaskDialog.CreateFromFile( uri, ... )</returns>
        public static System.Uri Source()
        {
            // Build the uri of the TaskDialogs.xaml file holding the taskdialog definitions
            if (null == mSource)
            {
                // The string uses the pack-style component form. The text before ";component"
                // names the assembly that holds the resource, and the rest is the path inside it.
                // RelativeOrAbsolute lets the constructor accept the string without a scheme.
                mSource = new System.Uri("/ZcTaskDialogs;component/TaskDialogs.xaml", System.UriKind.RelativeOrAbsolute);
            }
            // Returns the cached object, so every helper in this class passes the very same Uri
            // instance to CreateFromFile after the first call.
            return mSource;
        }

        #region Task dialog customization
        /// <summary>
        /// Shows the dialog stored under StandardInvalidNameEmptyName with the object and field
        /// names as parameters. It discards Show's result, so a caller cannot learn how the dialog
        /// was closed. If CreateFromFile returns null, nothing is shown and the method returns
        /// without any sign of it. pParentWnd goes to Show unchanged and is never checked here.
        /// </summary>
        public static void ShowInvalidNameEmptyNameTD(string objectname,
                                            string fieldname,
                                            IntPtr pParentWnd)
        {
            // A new dictionary is made on every call, so values from one dialog never carry over
            // into the next. The key strings are the only link between these arguments and the
            // dialog built from the resource.
            System.Collections.Generic.Dictionary<string, string> gcpTdParameters = 
                                        new System.Collections.Generic.Dictionary<string, string>();

            // Dictionary.Add throws on a repeated key, but the two keys here are distinct
            // literals, so it cannot throw for that reason. A null objectname or fieldname is
            // accepted as a value and passed on as null.
            gcpTdParameters.Add("ObjectName", objectname);
            gcpTdParameters.Add("FieldName", fieldname);

            // The id comes from the static field StandardInvalidNameEmptyName, so whatever value
            // that field holds at call time is what gets passed. Calling Source() inline costs
            // only a null check after the first call.
            TaskDialog gcpTd = TaskDialog.CreateFromFile(Source(),
                                                        ZcadTaskDialogs.StandardInvalidNameEmptyName,
                                                        gcpTdParameters);
            // A null dialog counts as nothing to show. No exception or error value reaches the
            // caller, so a caller cannot tell a missing dialog from one that was shown and closed.
            if (null != gcpTd)
                gcpTd.Show(pParentWnd);
        }

        /// <summary>
        /// Same flow as ShowInvalidNameEmptyNameTD, with the same two keys and the same argument
        /// order. The only difference is the id passed, StandardInvalidNameTooLong. The result of
        /// Show is dropped here as well.
        /// </summary>
        public static void ShowInvalidNameTooLongTD(string objectname,
                                                    string fieldname,
                                                    IntPtr pParentWnd)
        {
            // Built fresh for this call and handed to CreateFromFile. This method keeps no
            // reference to it after returning.
            System.Collections.Generic.Dictionary<string, string> gcpTdParameters = 
                                        new System.Collections.Generic.Dictionary<string, string>();

            // The keys match those of the empty-name and unsupported-character helpers. A caller
            // can therefore switch among the three dialogs by calling a different method with the
            // same arguments.
            gcpTdParameters.Add("ObjectName", objectname);
            gcpTdParameters.Add("FieldName", fieldname);

            // Passes StandardInvalidNameTooLong, not the StandardInvalidNameValueTooLong id
            // declared beside it. Those two are separate strings that differ only in their middle
            // part.
            TaskDialog gcpTd = TaskDialog.CreateFromFile(Source(),
                                                        ZcadTaskDialogs.StandardInvalidNameTooLong,
                                                        gcpTdParameters);
            // As in the other void helpers, the int that Show returns is ignored.
            if (null != gcpTd)
                gcpTd.Show(pParentWnd);
        }

        /// <summary>
        /// Third member of the invalid-name trio. It differs from the other two only in the id it
        /// passes, StandardInvalidNameUnsupportedCharacters. Keys, argument order, null handling
        /// and the dropped Show result are all unchanged.
        /// </summary>
        public static void ShowInvalidNameUnsupportedCharactersTD(string objectname,
                                                    string fieldname,
                                                    IntPtr pParentWnd)
        {
            // A separate dictionary per call, filled with exactly two entries before
            // CreateFromFile sees it.
            System.Collections.Generic.Dictionary<string, string> gcpTdParameters =
                                        new System.Collections.Generic.Dictionary<string, string>();

            gcpTdParameters.Add("ObjectName", objectname);
            gcpTdParameters.Add("FieldName", fieldname);

            // StandardObjectUnsupportCharacters and StandardInvalidNameValueUnsupportedCharacters
            // share much of this wording but are distinct strings. Passing either of them here
            // would select a different entry.
            TaskDialog gcpTd = TaskDialog.CreateFromFile(Source(),
                                                        ZcadTaskDialogs.StandardInvalidNameUnsupportedCharacters,
                                                        gcpTdParameters);
            // Shows the dialog only when CreateFromFile returned one. Otherwise the method ends
            // without any effect.
            if (null != gcpTd)
                gcpTd.Show(pParentWnd);
        }

        /// <summary>Show Task dialog for duplicate Name error notification</summary>
        /// <returns>The task dialog's return value.</returns>
        public static int ShowDuplicateNameErrorTD(string objectname,
                                                    string duplicatename,
                                                    IntPtr pParentWnd)
        {
            // From this helper on, the methods return Show's int instead of discarding it, and -1
            // when no dialog could be built.
            System.Collections.Generic.Dictionary<string, string> gcpTdParameters =
                                        new System.Collections.Generic.Dictionary<string, string>();

            // The object name is stored under the same "ObjectName" key the invalid-name helpers
            // use.
            gcpTdParameters.Add("ObjectName", objectname);
            // The second key is "gcnewlyCreatedName", not "FieldName". The replace/cancel and
            // copy/replace helpers below store the same argument under this same key.
            gcpTdParameters.Add("gcnewlyCreatedName", duplicatename);

            // Uses StandardDuplicateNameError. No ints with that prefix are declared in this
            // class, so there is no field here to compare the returned value with.
            TaskDialog gcpTd = TaskDialog.CreateFromFile(Source(),
                                                        ZcadTaskDialogs.StandardDuplicateNameError,
                                                        gcpTdParameters);
            // Hands back Show's int unchanged. This method does not interpret the value.
            if (null != gcpTd)
                return gcpTd.Show(pParentWnd);

            // -1 marks that no dialog was created. Every int field in this class is positive,
            // either 1, 2 or in the range 1001 to 1004, so -1 can never equal one of them.
            return -1;
        }

        /// <summary>Show Task dialog for duplicate Name confirmation.
        /// This dialogue is a 2 button version featuring Replace and Cancel.</summary>
        /// <returns>The task dialog's return value.</returns>
        public static int ShowDuplicateNameReplaceCancelTD(string objectname,
                                                            string duplicatename,
                                                            IntPtr pParentWnd)
        {
            // Same shape as in ShowDuplicateNameErrorTD. Only the id passed further down differs.
            System.Collections.Generic.Dictionary<string, string> gcpTdParameters =
                                        new System.Collections.Generic.Dictionary<string, string>();

            // Same key for the object name as every other name helper here.
            gcpTdParameters.Add("ObjectName", objectname);
            // Same key and argument as ShowDuplicateNameErrorTD, so the two dialogs receive
            // identical parameters for identical inputs.
            gcpTdParameters.Add("gcnewlyCreatedName", duplicatename);

            // The id StandardDuplicateNameReplaceCancel alone decides which dialog is built. The
            // arguments are the same as for the error variant.
            TaskDialog gcpTd = TaskDialog.CreateFromFile(Source(),
                                                        ZcadTaskDialogs.StandardDuplicateNameReplaceCancel,
                                                        gcpTdParameters);
            // Returns Show's value as is. No int fields with this id's prefix are declared in this
            // class.
            if (null != gcpTd)
                return gcpTd.Show(pParentWnd);

            // Same -1 outcome as the other returning helpers when CreateFromFile gives null.
            return -1;
        }

        /// <summary>Show Task dialog for duplicate Name confirmation.
        /// This dialogue is a 3 button version featuring Copy, replace and Cancel.</summary>
        /// <returns>The task dialog's return value.</returns>
        public static int ShowDuplicateNameCopyReplaceTD(string objectname,
                                                        string duplicatename,
                                                        string copyname,
                                                        IntPtr pParentWnd)
        {
            // Holds three entries, one more than the other duplicate-name helpers.
            System.Collections.Generic.Dictionary<string, string> gcpTdParameters =
                                        new System.Collections.Generic.Dictionary<string, string>();

            // Same "ObjectName" key as the other name helpers.
            gcpTdParameters.Add("ObjectName", objectname);
            // The clashing name goes under "gcnewlyCreatedName", as in the two duplicate-name
            // helpers above.
            gcpTdParameters.Add("gcnewlyCreatedName", duplicatename);
            // The key ends in a caret, "gcnewlyCreatedNameCopyString^", and is passed exactly like
            // that. The default string comparer of Dictionary is ordinal, so the same text without
            // the caret would be a different key.
            gcpTdParameters.Add("gcnewlyCreatedNameCopyString^", copyname);

            // The id is StandardDuplicateNameCopyOverwrite even though the method name says
            // CopyReplace. Only the string passed decides which dialog is built.
            TaskDialog gcpTd = TaskDialog.CreateFromFile(Source(),
                                                        ZcadTaskDialogs.StandardDuplicateNameCopyOverwrite,
                                                        gcpTdParameters);
            // Show's value goes straight back to the caller.
            if (null != gcpTd)
                return gcpTd.Show(pParentWnd);

            // Returned only when CreateFromFile gave null. No positive int field in this class can
            // collide with it.
            return -1;
        }

        /// <summary>
        /// Shows the dialog under StandardFileConfirmationWithNoToAll with four values: the feature
        /// name, featureType, and the file name with and without its path. Returns Show's value, or
        /// -1 if CreateFromFile gives null. The method does not derive fileName from fullFileName.
        /// The caller supplies both, so nothing here makes them agree: fullFileName "C:\a\b.dwg"
        /// with fileName "c.dwg" is passed on as given.
        /// </summary>
        public static int ShowFileConfirmationWithNoToAll(string featureName, 
                                                        string featureType, 
                                                        string fullFileName,
                                                        string fileName,
                                                        IntPtr pParentWnd)
        {
            // Four entries go into this dictionary, all under fixed keys.
            System.Collections.Generic.Dictionary<string, string> gcpTdParameters =
                                        new System.Collections.Generic.Dictionary<string, string>();
            
            // The key "FeatureName" matches the parameter name, unlike the key used on the next
            // line.
            gcpTdParameters.Add("FeatureName", featureName);
            // featureType is stored under the key "OverwriteOrSave". That key, not the parameter
            // name, is what reaches the dialog.
            gcpTdParameters.Add("OverwriteOrSave", featureType);
            // The full path and the bare name are kept as two separate entries. Neither one is
            // computed from the other.
            gcpTdParameters.Add("FileNameWithFullPath", fullFileName);
            // Last of the four entries. The order of the Add calls has no effect on lookups by
            // key.
            gcpTdParameters.Add("FileNameWithoutPath", fileName);

            // The WithNoToAll id is the only difference from ShowFileConfirmationWithoutNoToAll.
            TaskDialog gcpTd = TaskDialog.CreateFromFile(Source(),
                                                        ZcadTaskDialogs.StandardFileConfirmationWithNoToAll,
                                                        gcpTdParameters);
            // Returns Show's int unchanged.
            if (null != gcpTd)
                return gcpTd.Show(pParentWnd);

            // Signals that no dialog was created.
            return -1;
        }

        /// <summary>
        /// Identical to ShowFileConfirmationWithNoToAll apart from the id,
        /// StandardFileConfirmationWithoutNoToAll. It uses the same four keys in the same order. A
        /// caller chooses between the two methods, and so between the two ids, only by which method
        /// it calls.
        /// </summary>
        public static int ShowFileConfirmationWithoutNoToAll(string featureName,
                                                        string featureType,
                                                        string fullFileName,
                                                        string fileName,
                                                        IntPtr pParentWnd)
        {
            // Fresh per call, like every parameter dictionary in this class.
            System.Collections.Generic.Dictionary<string, string> gcpTdParameters =
                                        new System.Collections.Generic.Dictionary<string, string>();

            // Same key as the NoToAll variant.
            gcpTdParameters.Add("FeatureName", featureName);
            // featureType again goes under "OverwriteOrSave", matching the other file confirmation
            // helper.
            gcpTdParameters.Add("OverwriteOrSave", featureType);
            // Both file name forms come from the caller, as in the NoToAll variant.
            gcpTdParameters.Add("FileNameWithFullPath", fullFileName);
            // The bare name is stored without checking it against the full path.
            gcpTdParameters.Add("FileNameWithoutPath", fileName);

            // The WithoutNoToAll id is the only difference from the method above.
            TaskDialog gcpTd = TaskDialog.CreateFromFile(Source(),
                                                        ZcadTaskDialogs.StandardFileConfirmationWithoutNoToAll,
                                                        gcpTdParameters);
            // Show's value is returned unchanged.
            if (null != gcpTd)
                return gcpTd.Show(pParentWnd);

            // -1 when CreateFromFile produced no dialog.
            return -1;
        }

        /// <summary>
        /// Takes no arguments. It passes null instead of a parameter dictionary and finds its owner
        /// window itself through Application.MainWindow. Returns Show's result, or -1 when either
        /// the dialog or the main window is null. It always uses the LayerManagerCurrentLayerOff
        /// id, never the LayerManagerCurrentLayerOffMac id declared further down.
        /// </summary>
        public static int ShowCurrentLayerOff()
        {
            // The dialog is created before the window is checked, so CreateFromFile runs even when
            // no main window is available. In that case the created dialog is simply not shown.
            TaskDialog gcpTd = TaskDialog.CreateFromFile(Source(),
                                                        ZcadTaskDialogs.LayerManagerCurrentLayerOff,
                                                        null);

            // Read once into a local, so the null check and the Handle read below use the same
            // window object.
            Window win = Application.MainWindow;
            // Both must be non-null. Checking win before reading its Handle inside the block
            // avoids a NullReferenceException when there is no main window.
            if (null != gcpTd && null != win)
            {
                // The handle is taken at show time, so the owner is whatever main window exists
                // when this call runs.
                IntPtr owner = win.Handle;
                // Returns Show's int. This method does not interpret it.
                return gcpTd.Show(owner);
            }

            // Covers both failure cases alike, so a caller cannot tell a missing dialog from a
            // missing main window.
            return -1;
        }

        /// <summary>
        /// Uses the same owner lookup as ShowCurrentLayerOff with the LayerManagerLayerCannotFreeze
        /// id. Show's result is discarded, and the method returns nothing whether or not a dialog
        /// appeared.
        /// </summary>
        public static void ShowLayerCannotFreeze()
        {

            // Passes null parameters, as ShowCurrentLayerOff does. The non-Mac id is used here
            // too.
            TaskDialog gcpTd = TaskDialog.CreateFromFile(Source(),
                                                        ZcadTaskDialogs.LayerManagerLayerCannotFreeze,
                                                        null);

            // The main window is looked up on every call, never cached.
            Window win = Application.MainWindow;
            // Either null means nothing is shown, and no signal reaches the caller.
            if (null != gcpTd && null != win)
            {
                // Handle is read only after win has been checked for null.
                IntPtr owner = win.Handle;
                // The returned int is dropped.
                gcpTd.Show(owner);
            }
        }

        #endregion

        #region CABLE

        /// <summary>
        /// The strings from here on are ids of the kind passed as the second argument to
        /// TaskDialog.CreateFromFile. They are static fields rather than const, so each value is
        /// read at run time from this class. None is readonly, so any code can assign a new value,
        /// and every later reader, the helpers above included, would then pass that new value.
        /// </summary>
        public static string ZaldeLixMissingOrCorruptDisplayDriver = "ZaldeLix.MissingOrCorruptDisplayDriver";
        /// <summary>
        /// Differs from the id above only in the trailing "Mac". The two are separate strings, and
        /// the caller chooses which one to pass. The same pairing appears later for
        /// LayerManagerCurrentLayerOffMac and LayerManagerLayerCannotFreezeMac.
        /// </summary>
        public static string ZaldeLixMissingOrCorruptDisplayDriverMac = "ZaldeLix.MissingOrCorruptDisplayDriverMac";

        /// <summary>
        /// Like most ids in this list, it has no int fields after it.
        /// </summary>
        public static string ZaldeLixMissingPDFViewer = "ZaldeLix.MissingPDFViewer";

        public static string ZaldeLixChangesNotSaved = "ZaldeLix.ChangesNotSaved";
        /// <summary>
        /// Ints whose names start with a dialog id field name and add a suffix follow that id. 1001
        /// and 1002 recur in most groups, so a value matches only within its own group. This 1001
        /// equals ZaldeLixExceededSizeLimit_ShowDetailsButon and dozens of other fields, and an
        /// equality test cannot tell them apart.
        /// </summary>
        public static int ZaldeLixChangesNotSaved_SaveAndCloseButon = 1001;
        public static int ZaldeLixChangesNotSaved_DiscardAndCloseButon = 1002;

        /// <summary>
        /// The prefix is "Printing3D", not the product name, and the field name keeps the digit
        /// from the string.
        /// </summary>
        public static string Printing3DNoInternetConn = "Printing3D.NoInternetConn";

        public static string ZaldeLixMissingDWFViewer = "ZaldeLix.MissingDWFViewer";

        /// <summary>
        /// Another two-value group, with 1001 and 1002 reused. The group is defined by its name
        /// prefix, not by its values.
        /// </summary>
        public static string ZaldeLixExceededSizeLimit = "ZaldeLix.ExceededSizeLimit";
        public static int ZaldeLixExceededSizeLimit_ShowDetailsButon = 1001;
        public static int ZaldeLixExceededSizeLimit_SaveDWGXButon = 1002;

        /// <summary>
        /// Same two values again. Only the prefix ties these ints to this id.
        /// </summary>
        public static string ZaldeLixNearingSizeLimit = "ZaldeLix.NearingSizeLimit";
        public static int ZaldeLixNearingSizeLimit_LargeObjectSupportOffButon = 1001;
        public static int ZaldeLixNearingSizeLimit_LargeObjectSupportOnButon = 1002;

        /// <summary>
        /// Unlike ZcCmMgrRelaxDragging further down, this id has its own ints. The two ids share
        /// the "RelaxDragging" ending, but their strings differ in the first part.
        /// </summary>
        public static string ZaldeLixRelaxDragging = "ZaldeLix.RelaxDragging";
        public static int ZaldeLixRelaxDragging_RelaxButon = 1001;
        public static int ZaldeLixRelaxDragging_DeleteButon = 1002;

        public static string ZaldeLixCannotRelax = "ZaldeLix.CannotRelax";

        /// <summary>
        /// This id and the next differ only in the last letters, "NRC" and "RC". They are two
        /// separate strings, kept as written.
        /// </summary>
        public static string HatchBoundaryDefinitionErrorNRC = "Hatch.BoundaryDefinitionErrorNRC";
        
        public static string HatchBoundaryDefinitionErrorRC = "Hatch.BoundaryDefinitionErrorRC";
        
        /// <summary>
        /// The first and second parts both read "Boundary". The string is passed exactly as
        /// written.
        /// </summary>
        public static string BoundaryBoundaryDefinitionError = "Boundary.BoundaryDefinitionError";

        /// <summary>
        /// The prefix is written "Zaldelix" here but "ZaldeLix" on nearby ids. Strings are passed
        /// exactly as written, so the two spellings are different ids.
        /// </summary>
        public static string ZaldelixContainsLargeObjects = "Zaldelix.ContainsLargeObjects";
        public static int ZaldelixContainsLargeObjects_TurnOffSysvarButon = 1001;
        public static int ZaldelixContainsLargeObjects_TurnOnSysvarButon = 1002;
        /// <summary>
        /// Declared right under the ints of the group above, but it starts a new id with no ints of
        /// its own.
        /// </summary>
        public static string Printing3DObjectsOnLockedLayer = "Printing3D.ObjectsOnLockedLayer";

        public static string ZaldeLixCannotRotate = "ZaldeLix.CannotRotate";
        /// <summary>
        /// The part after the id prefix repeats "CannotRotate". The same doubling appears in the
        /// next several groups. Only the leading prefix ties an int to its id.
        /// </summary>
        public static int ZaldeLixCannotRotate_CannotRotate_RelaxButon = 1001;
        public static int ZaldeLixCannotRotate_CannotRotate_MaintainButon = 1002;

        /// <summary>
        /// The string has a "ZcSubD" prefix, and a closely related id, ZcSubDConvertToASM, sits far
        /// below with its own three ints. This one has none.
        /// </summary>
        public static string ZcSubDConvertToASMInvalidTopology = "ZcSubD.ConvertToASMInvalidTopology";

        public static string ZaldeLixCannotGripEdit = "ZaldeLix.CannotGripEdit";
        /// <summary>
        /// The suffix here is written with a lower-case "continue", while the next groups use
        /// "Continue". Field names are case-sensitive in C#, so these are distinct names.
        /// </summary>
        public static int ZaldeLixCannotGripEdit_CannotGripEdit_continueButon = 1001;
        public static int ZaldeLixCannotGripEdit_CannotGripEdit_CancelButon = 1002;

        public static string ZaldeLixParametricExpression = "ZaldeLix.ParametricExpression";
        public static int ZaldeLixParametricExpression_ParametricExpression_ContinueButon = 1001;
        public static int ZaldeLixParametricExpression_ParametricExpression_CancelButon = 1002;

        public static string ZaldeLixAssociativePathArray = "ZaldeLix.AssociativePathArray";
        public static int ZaldeLixAssociativePathArray_AssociativePathArray_ContinueButon = 1001;
        public static int ZaldeLixAssociativePathArray_AssociativePathArray_CancelButon = 1002;

        public static string ZaldeLixDependencyOnTrimAction = "ZaldeLix.DependencyOnTrimAction";
        /// <summary>
        /// Lower-case "continue" again, unlike its neighbours. The value is 1001 like the rest.
        /// </summary>
        public static int ZaldeLixDependencyOnTrimAction_DependencyOnTrimAction_continueButon = 1001;
        public static int ZaldeLixDependencyOnTrimAction_DependencyOnTrimAction_CancelButon = 1002;

        public static string ZaldeLixSubtractSurface = "ZaldeLix.SubtractSurface";
        public static int ZaldeLixSubtractSurface_SubtractSurface_ContinueButon = 1001;
        public static int ZaldeLixSubtractSurface_SubtractSurface_CancelButon = 1002;

        public static string ZaldeLixUnionSurface = "ZaldeLix.UnionSurface";
        public static int ZaldeLixUnionSurface_UnionSurface_ContinueButon = 1001;
        public static int ZaldeLixUnionSurface_UnionSurface_CancelButon = 1002;

        /// <summary>
        /// Every group from ZaldeLixParametricExpression to here has the same Continue/Cancel
        /// pattern with 1001 and 1002.
        /// </summary>
        public static string ZaldeLixTooManyControlVertices = "ZaldeLix.TooManyControlVertices";
        public static int ZaldeLixTooManyControlVertices_TooManyControlVertices_ContinueButon = 1001;
        public static int ZaldeLixTooManyControlVertices_TooManyControlVertices_CancelButon = 1002;


        /// <summary>
        /// Its two ints start a numbering different from the groups around it.
        /// </summary>
        public static string ZaldeLixHelpFileNotFound = "ZaldeLix.HelpFileNotFound";
        /// <summary>
        /// Uses 1 and 2 rather than the 1001 range of the neighbouring groups, so a check written
        /// for 1001 would not match this group.
        /// </summary>
        public static int ZaldeLixHelpFileNotFound_UpdateHelpFileLocationButon = 1;
        public static int ZaldeLixHelpFileNotFound_NotLaunchHelpButon = 2;

        /// <summary>
        /// Back to the 1001 range after the group above.
        /// </summary>
        public static string ZaldeLixOnlineHelpNotAccessible = "ZaldeLix.OnlineHelpNotAccessible";
        public static int ZaldeLixOnlineHelpNotAccessible_TryConnectInternetButon = 1001;
        public static int ZaldeLixOnlineHelpNotAccessible_UseOfflineHelpButon = 1002;

        /// <summary>
        /// This group has three ints rather than two.
        /// </summary>
        public static string ZaldeLixOfflineHelpNotInstalled = "ZaldeLix.OfflineHelpNotInstalled";
        public static int ZaldeLixOfflineHelpNotInstalled_DownloadOfflineHelpButon = 1001;
        public static int ZaldeLixOfflineHelpNotInstalled_UseOnlineHelpButon = 1002;
        /// <summary>
        /// The third value, 1003, continues the sequence of the two fields above it.
        /// </summary>
        public static int ZaldeLixOfflineHelpNotInstalled_CopyToClipboardButon = 1003;

        /// <summary>
        /// The Mac variant has no ints, unlike the id above it.
        /// </summary>
        public static string ZaldeLixOfflineHelpNotInstalledMac = "ZaldeLix.OfflineHelpNotInstalledMac";

        /// <summary>
        /// The group that follows runs to four values.
        /// </summary>
        public static string ZcCoreIncompatibleArxApplication = "ZcCore.IncompatibleArxApplication";
        /// <summary>
        /// Four values in order, 1001 to 1004. This is the largest count any group here reaches.
        /// </summary>
        public static int ZcCoreIncompatibleArxApplication_LoadAppButon = 1001;
        public static int ZcCoreIncompatibleArxApplication_LoadAllButon = 1002;
        public static int ZcCoreIncompatibleArxApplication_SkipThisButon = 1003;
        public static int ZcCoreIncompatibleArxApplication_SkipAllButon = 1004;

        public static string ZcCoreMissingLanguagePack = "ZcCore.MissingLanguagePack";
        public static int ZcCoreMissingLanguagePack_OpenDrawingButon = 1001;
        public static int ZcCoreMissingLanguagePack_CancelAndInstallButon = 1002;

        /// <summary>
        /// A group with a single int, 1001.
        /// </summary>
        public static string ZcCoreRasteroutput = "ZcCore.Rasteroutput";
        public static int ZcCoreRasteroutput_IgnoreRasterButon = 1001;

        public static string ZcCoreTrueConvert = "ZcCore.TrueConvert";

        public static string ZcCoreCheckSpellBlock = "ZcCore.CheckSpellBlock";

        public static string ZcCoreCheckSpellXref = "ZcCore.CheckSpellXref";

        /// <summary>
        /// The partial-open ids below are separate strings that share the "ZcCore.PartialOpen"
        /// start. Some have ints and some do not.
        /// </summary>
        public static string ZcCorePartialOpenLastSaved = "ZcCore.PartialOpenLastSaved";
        public static int ZcCorePartialOpenLastSaved_OpenButon = 1001;
        public static int ZcCorePartialOpenLastSaved_RestoreButon = 1002;

        public static string ZcCorePartialOpenLocked = "ZcCore.PartialOpenLocked";

        public static string ZcCorePartialOpenDrawing = "ZcCore.PartialOpenDrawing";
        public static int ZcCorePartialOpenDrawing_PartialOpenButon = 1001;
        public static int ZcCorePartialOpenDrawing_RestorePartialOpenStateButon = 1002;

        public static string ZcCorePartialOpenEducationVersion = "ZcCore.PartialOpenEducationVersion";
        public static int ZcCorePartialOpenEducationVersion_PartialOpenEducationContinueButon = 1001;
        public static int ZcCorePartialOpenEducationVersion_CancelOperationButon = 1002;

        /// <summary>
        /// Uses the "ZcBlock" prefix although its neighbours use "ZcCore". The ints carry the same
        /// prefix, which is what ties them to it.
        /// </summary>
        public static string ZcBlockEducationalPlotStampDetected = "ZcBlock.EducationalPlotStampDetected";
        public static int ZcBlockEducationalPlotStampDetected_ContinueOperationButon = 1001;
        /// <summary>
        /// The suffix includes an extra "_EMR" part before "Buton". The value is still 1002.
        /// </summary>
        public static int ZcBlockEducationalPlotStampDetected_CancelOperation_EMRButon = 1002;

        public static string ZcCoreBHCreatFailure = "ZcCore.BHCreatFailure";

        public static string ZcCorePointOutsideBoundary = "ZcCore.PointOutsideBoundary";

        public static string ZcCorePointInBoundary = "ZcCore.PointInBoundary";

        /// <summary>
        /// Shares its wording with ZcCorePartialOpenLocked above but adds "File". The two strings
        /// are distinct.
        /// </summary>
        public static string ZcCorePartialOpenFileLocked = "ZcCore.PartialOpenFileLocked";

        public static string DWGRecoveryDamagedFile = "DWGRecovery.DamagedFile";

        public static string DWGRecoveryRecoverSummary = "DWGRecovery.RecoverSummary";

        public static string ZcCoreWelcomeScreenNotFound = "ZcCore.WelcomeScreenNotFound";

        public static string ZaldeLixXrefLockFail = "ZaldeLix.XrefLockFail";

        public static string DWGRecoveryErrorsFound = "DWGRecovery.ErrorsFound";

        public static string SurfaceCVEditing = "Surface.CVEditing";

        public static string ZcCoreOpenACopy = "ZcCore.OpenACopy";

        public static string HatchDenseHatchCreation = "Hatch.DenseHatchCreation";

        public static string OptionOnlineTabDisableCloudDocuments = "OptionOnlineTab.DisableCloudDocuments";

        /// <summary>
        /// The three ids starting "EvnoTec.ReqVersion" differ only in their ending and have no
        /// ints.
        /// </summary>
        public static string EvnoTecReqVersionNoOpen = "EvnoTec.ReqVersionNoOpen";
        
        public static string EvnoTecReqVersionReadOnly = "EvnoTec.ReqVersionReadOnly";

        public static string EvnoTecReqVersionOpenForWrite = "EvnoTec.ReqVersionOpenForWrite";

        /// <summary>
        /// Its two ints are 1001 and 1002, like most groups.
        /// </summary>
        public static string HatchInvalidPatternSelected = "Hatch.InvalidPatternSelected";
        public static int HatchInvalidPatternSelected_RevealInFinderButon = 1001;
        public static int HatchInvalidPatternSelected_CancelButon = 1002;

        /// <summary>
        /// The string has three dot-separated parts and differs from HatchInvalidPatternSelected
        /// only by the trailing ".Sandboxed". Its single int, 1001, equals
        /// HatchInvalidPatternSelected_RevealInFinderButon.
        /// </summary>
        public static string HatchInvalidPatternSelectedSandboxed = "Hatch.InvalidPatternSelected.Sandboxed";
        public static int HatchInvalidPatternSelectedSandboxed_RemoveButon = 1001;

        public static string EvnoTecSharedCloudFile = "EvnoTec.SharedCloudFile";

        public static string SecurityWritablePathWarning = "Security.WritablePathWarning";
        /// <summary>
        /// A single int for this id.
        /// </summary>
        public static int SecurityWritablePathWarning_ContinueButon = 1001;

        public static string SecurityStartZaldeLixInAdminMode = "Security.StartZaldeLixInAdminMode";

        public static string EvnoTecMismatchGeoCS = "EvnoTec.MismatchGeoCS";

        public static string EvnoTecRemoveSectionJogs = "EvnoTec.RemoveSectionJogs";

        public static string SecurityUnsignedExecutableFile = "Security.UnsignedExecutableFile";

        public static string SecurityInvalidCertificate = "Security.InvalidCertificate";

        public static string SecuritySignedFileNotinTrustedFolder = "Security.SignedFileNotinTrustedFolder";

        public static string Printing3DPrintStudioNotInstalled = "Printing3D.PrintStudioNotInstalled";

        public static string EvnoTecInitDisplayDriverError = "EvnoTec.InitDisplayDriverError";

        public static string ShareViewProcessingContinueOrStop = "ShareView.ProcessingContinueOrStop";

        /// <summary>
        /// This id and the next one differ only by a trailing "ZaldelixShutDown". The same pairing
        /// follows for the sign-out ids.
        /// </summary>
        public static string LicensingNetworkLicenseLost = "Licensing.NetworkLicenseLost";

        public static string LicensingNetworkLicenseLostZaldelixShutDown = "Licensing.NetworkLicenseLostZaldelixShutDown";

        public static string LicensingUserLicenseSignoutAndQuit = "Licensing.UserLicenseSignoutAndQuit";

        public static string LicensingUserLicenseSignoutAndQuitZaldelixShutDown = "Licensing.UserLicenseSignoutAndQuitZaldelixShutDown";

        /// <summary>
        /// The part after the dot is in capitals, and the field name keeps that case as written.
        /// </summary>
        public static string LicensingCHECKOUTTIMEDOUTSHUTDOWN = "Licensing.CHECKOUTTIMEDOUTSHUTDOWN";

        /// <summary>
        /// Spelled as written, with "GENRIC".
        /// </summary>
        public static string LicensingGENRICSHUTDOWN = "Licensing.GENRICSHUTDOWN";

        public static string ZcPublishLoadSheetList = "ZcPublish.LoadSheetList";

        public static string ZcPurgeConfirmPurge = "ZcPurge.ConfirmPurge";

        public static string LinetypeReloadLinetype = "Linetype.ReloadLinetype";

        public static string ZcSMNavDrawingFileNotFound = "ZcSMNav.DrawingFileNotFound"; 

        /// <summary>
        /// This id and the next are separate LayerManager strings without ints.
        /// </summary>
        public static string LayerManagerShowMessageClose = "LayerManager.ShowMessageClose";

        public static string LayerManagerShowMessageYesNo = "LayerManager.ShowMessageYesNo";

        public static string ActionRecorderPlaybackError = "ActionRecorder.PlaybackError";

        public static string ActionRecorderNoObjectsSelected = "ActionRecorder.NoObjectsSelected"; 
		
		/// <summary>
		/// The tab-indented ActionRecorder fields are ordinary members like the rest. The layout of
		/// the whitespace has no effect.
		/// </summary>
		public static string ActionRecorderInvalidName = "ActionRecorder.InvalidName"; 
		
		public static string ActionRecorderNameAlreadyExists = "ActionRecorder.NameAlreadyExists";

        public static string ActionRecorderConflictWithCommandName = "ActionRecorder.ConflictWithCommandName"; 
		
        public static string ActionRecorderUserMessage = "ActionRecorder.UserMessage";

        public static string ActionRecorderUnableToAccessDefaultFolder = "ActionRecorder.UnableToAccessDefaultFolder";
        
        public static string ActionRecorderConfirmDeletionOfActionMacro = "ActionRecorder.ConfirmDeletionOfActionMacro";
        
		public static string ActionRecorderConfirmDeletionOfItem = "ActionRecorder.ConfirmDeletionOfItem";
		
		public static string ActionRecorderNoDirectorySpecified = "ActionRecorder.NoDirectorySpecified";
        
		public static string ActionRecorderError = "ActionRecorder.Error";
        
		public static string ActionRecorderConflictWithExistingMacroName = "ActionRecorder.ConflictWithExistingMacroName";
        
		public static string ActionRecorderFileNameAlreadyExists = "ActionRecorder.FileNameAlreadyExists";
        
		public static string ActionRecorderValueTypeMismatch = "ActionRecorder.ValueTypeMismatch";
        
		public static string ActionRecorderCommandNotRecordedOnDYNMODE = "ActionRecorder.CommandNotRecordedOnDYNMODE";
        
		public static string ActionRecorderConfirmMultipleDeletion = "ActionRecorder.ConfirmMultipleDeletion";

        /// <summary>
        /// The three NavTools ids differ only in their last part.
        /// </summary>
        public static string NavToolsNeedGreaterNumber = "NavTools.NeedGreaterNumber";

        public static string NavToolsNeedGreaterEqualNumber = "NavTools.NeedGreaterEqualNumber";

        public static string NavToolsNeedNumInRange = "NavTools.NeedNumInRange";

        public static string ZcPublishNoPasswordSpecified = "ZcPublish.NoPasswordSpecified";

        public static string ExportLayoutFileCreated = "ExportLayout.FileCreated"; 

        public static string ExportLayoutFileCreatedSDI = "ExportLayout.FileCreatedSDI"; 

        public static string ZcGeoLocationUICoordSysAlreadyDefined = "ZcGeoLocationUI.CoordSysAlreadyDefined";

        /// <summary>
        /// The string has three dot-separated parts, "ZcGeoLocationUI.DGL.GEInstalled". The field
        /// name drops both dots.
        /// </summary>
        public static string ZcGeoLocationUIDGLGEInstalled = "ZcGeoLocationUI.DGL.GEInstalled";

        public static string ZcGeoLocationUIDGLGENotInstalled = "ZcGeoLocationUI.DGL.GENotInstalled";

        public static string ZcGeoLocationUIGoogleEarthNotOpen = "ZcGeoLocationUI.GoogleEarthNotOpen";

        public static string ZcGeoLocationUIImportFromGoogleEarth = "ZcGeoLocationUI.ImportFromGoogleEarth";

        public static string ZcGeoLocationUIInvalidKMLFile = "ZcGeoLocationUI.InvalidKMLFile";

        public static string ZcGeoLocationUIInvalidValue = "ZcGeoLocationUI.InvalidValue";

        public static string ZcGeoLocationUILocationAlreadyExists = "ZcGeoLocationUI.LocationAlreadyExists";

        public static string ZcGeoLocationUIRemove = "ZcGeoLocationUI.Remove";

        public static string ZcGeoLocationUITimeZoneChanged = "ZcGeoLocationUI.TimeZoneChanged";

        public static string ZcGeoLocationUIReorientMarker = "ZcGeoLocationUI.ReorientMarker";

        public static string ZcGeoLocationUIOxygenUpdateAvailable = "ZcGeoLocationUI.OxygenUpdateAvailable";

        public static string ZcGeoLocationUIOxygenDisabled = "ZcGeoLocationUI.OxygenDisabled";

        /// <summary>
        /// A two-value group inside the geo-location ids. The values are the usual 1001 and 1002.
        /// </summary>
        public static string ZcGeoLocationUIOptimizeGeomapImage = "ZcGeoLocationUI.OptimizeGeomapImage";
        public static int ZcGeoLocationUIOptimizeGeomapImage_OptimizeButon = 1001;
        public static int ZcGeoLocationUIOptimizeGeomapImage_ReloadButon = 1002;

        /// <summary>
        /// The prefix is "Plot", while ZcPlotGui ids further down use a different one.
        /// </summary>
        public static string PlotPaperSizeNotFound = "Plot.PaperSizeNotFound";

        public static string ZcSignAppDigitalIDNotAvailable = "ZcSignApp.DigitalIDNotAvailable";

        public static string ZcBattmanSynchronizeBlocks = "ZcBattman.SynchronizeBlocks";

        public static string ZcBattManValueChange = "ZcBattMan.ValueChange";

        public static string SheetSetManagerLostSetAssociation = "SheetSetManager.LostSetAssociation";

        public static string ZcLayerAppsLayerStateSuccessfulImport = "ZcLayerApps.LayerStateSuccessfulImport";

        public static string ZcLayerAppsLayerStateAddLayer = "ZcLayerApps.LayerStateAddLayer";

        /// <summary>
        /// This id and the next are separate strings that differ in their middle word.
        /// </summary>
        public static string LayerManagerSingleLayerNotDeleted = "LayerManager.SingleLayerNotDeleted";
        public static string LayerManagerMutipleLayerNotDeleted = "LayerManager.MutipleLayerNotDeleted"; //misspelled cuz using in ZCPE.

        public static string LayerManagerExcessLayerFilters = "LayerManager.ExcessLayerFilters";

        public static string LayerManagerCannotMakeCurrent = "LayerManager.CannotMakeCurrent";

        /// <summary>
        /// This is the id ShowCurrentLayerOff passes, with null parameters.
        /// </summary>
        public static string LayerManagerCurrentLayerOff = "LayerManager.CurrentLayerOff";

        public static string LayerManagerLayerRename = "LayerManager.LayerRename";

        /// <summary>
        /// This is the id ShowLayerCannotFreeze passes, with null parameters.
        /// </summary>
        public static string LayerManagerLayerCannotFreeze = "LayerManager.LayerCannotFreeze";

        public static string LayerManagerCannotAdjustPlotSetting = "LayerManager.CannotAdjustPlotSetting";

        public static string DGNInvalidDGNFile = "DGN.InvalidDGNFile";

        public static string DGNUIInvalidSeedFile = "DGNUI.InvalidSeedFile";

        public static string DGNNoDesignModelsFound = "DGN.NoDesignModelsFound";

        /// <summary>
        /// Two ints follow, 1001 and 1002.
        /// </summary>
        public static string DGNIncompatibleSeedFile = "DGN.IncompatibleSeedFile";
        public static int DGNIncompatibleSeedFile_SelectAnotherSeedButon = 1001;
        public static int DGNIncompatibleSeedFile_SelectAnotherDGNExportButon = 1002;

        /// <summary>
        /// The part after "DGN." begins with a digit. The field name keeps it directly after "DGN".
        /// </summary>
        public static string DGN3DSeedFileRequired = "DGN.3DSeedFileRequired";

        public static string BatchStandardsCheckerReportFile = "BatchStandardsChecker.ReportFile";

        public static string ZcDxWizardDataExtractionFilesNotFound = "ZcDxWizard.DataExtractionFilesNotFound";

        public static string ZcSignApplyDigitalSignatureReadOnlyFile = "ZcSignApply.DigitalSignatureReadOnlyFile";

        public static string ZcSignApplyDigitalSignaturePreviouslySignedFile = "ZcSignApply.DigitalSignaturePreviouslySignedFile";

        public static string SpellerCheckLayersLocked = "SpellerCheck.LayersLocked";

        public static string ZcStdCheckComplete = "ZcStd.CheckComplete";

        public static string ZcStdStandardsViolationFound = "ZcStd.StandardsViolationFound";

        public static string ShowMotionQuickViewRenameError = "ShowMotionQuickView.RenameError";

        /// <summary>
        /// Shares its start with MTEXTAutoStackProperties1, declared much further down, but adds
        /// ".WithoutDoNotShow". A lookup by prefix would match both, but they are distinct ids.
        /// </summary>
        public static string MTEXTAutoStackProperties1WithoutDoNotShow = "MTEXT.AutoStackProperties1.WithoutDoNotShow";

        public static string ShowMotionUpdateAll = "ShowMotion.UpdateAll";

        public static string ShowMotionQuickViewDeleteCategoryViews = "ShowMotionQuickView.DeleteCategoryViews";

        public static string ShowMotionDeleteAllView = "ShowMotion.DeleteAllView";

        /// <summary>
        /// The prefix "DGNUI" differs in case from the "DgnUI" ids further down. Both are kept as
        /// written.
        /// </summary>
        public static string DGNUINumberOfElementsExceededLimit = "DGNUI.NumberOfElementsExceededLimit";

        public static string ZcLayerAppsCannotRestoreLayerState = "ZcLayerApps.CannotRestoreLayerState";

        public static string ZcLayerAppsLayerStateNoneSelected = "ZcLayerApps.LayerStateNoneSelected";

        public static string ZcLayerAppsLayerStateDuplicates = "ZcLayerApps.LayerStateDuplicates";

        public static string ZcLayerAppsLayerStateNoneFound = "ZcLayerApps.LayerStateNoneFound";

        public static string DGNUIConfirmMappingRemoval = "DGNUI.ConfirmMappingRemoval";

        public static string DGNUIInvalidPropertyName = "DGNUI.InvalidPropertyName";

        /// <summary>
        /// Single and multiple delete confirmations are separate ids with no ints.
        /// </summary>
        public static string LayerManagerSingleDeleteConfirmation = "LayerManager.SingleDeleteConfirmation";

        public static string LayerManagerMultipleDeleteConfirmation = "LayerManager.MultipleDeleteConfirmation";

        public static string LayerManagerUnableToModifyLayersWarning = "LayerManager.UnableToModifyLayersWarning";

        public static string LayerToolsIncompatibleVisualStyle = "LayerTools.IncompatibleVisualStyle";

        public static string SheetSetManagerDrawingFileNotFound = "SheetSetManager.DrawingFileNotFound";

        public static string QVDrawingCloseAllOtherDrawings = "QVDrawing.CloseAllOtherDrawings";

        public static string QVDrawingCloseReadOnly = "QVDrawing.CloseReadOnly";

        public static string SheetSetManagerConfirmChanges = "SheetSetManager.ConfirmChanges";

        public static string SheetSetManagerConfirmChangesForGroups = "SheetSetManager.ConfirmChangesForGroups";

        public static string DwgAidsRestoreAllContexts = "DwgAids.RestoreAllContexts";

        public static string DwgAidsRestoreCurrentContext = "DwgAids.RestoreCurrentContext";
        /// <summary>
        /// A single int for this id, 1001.
        /// </summary>
        public static int DwgAidsRestoreCurrentContext_RestoreCurrentContextButon = 1001;

        public static string DwgAidsRestoreClassicColors = "DwgAids.RestoreClassicColors";

        public static string ZcAuthEnvironRedefineBlock = "ZcAuthEnviron.RedefineBlock";
        /// <summary>
        /// Two ints, in the usual order.
        /// </summary>
        public static int ZcAuthEnvironRedefineBlock_RedefineBlockAndUpdateButon = 1001;
        public static int ZcAuthEnvironRedefineBlock_UnRedefineBlockButon = 1002;

        public static string ZcBlockNoObjectsSelected = "ZcBlock.NoObjectsSelected";
        /// <summary>
        /// Same 1001 and 1002 pattern, tied to ZcBlockNoObjectsSelected by its prefix.
        /// </summary>
        public static int ZcBlockNoObjectsSelected_SelObjectsButon = 1001;
        public static int ZcBlockNoObjectsSelected_ContinueDefineButon = 1002;

        public static string ZcAuthEnvironProxyObjectsFound = "ZcAuthEnviron.ProxyObjectsFound";

        public static string ZcBlockXrefConflict = "ZcBlock.XrefConflict";

        public static string ZcDxFilesNotFound = "ZcDx.FilesNotFound";
        public static int ZcDxFilesNotFound_ContinueUpdateButon = 1001;
        public static int ZcDxFilesNotFound_DoNotUpdateButon = 1002;

        /// <summary>
        /// A four-value group, like the ZcCore one near the top.
        /// </summary>
        public static string ZcDxOutdatedTable = "ZcDx.OutdatedTable";
        public static int ZcDxOutdatedTable_UpdateButon = 1001;
        public static int ZcDxOutdatedTable_UpdateAllButon = 1002;
        public static int ZcDxOutdatedTable_SkipUpdateButon = 1003;
        /// <summary>
        /// The last of four consecutive values, 1001 to 1004.
        /// </summary>
        public static int ZcDxOutdatedTable_SkipAllUpdatesButon = 1004;


        /// <summary>
        /// Separated from the group above by a blank line. Its prefix, not its position, ties its
        /// ints to it.
        /// </summary>
        public static string ZcDxUpdateMCCells = "ZcDx.UpdateMCCells";
        public static int ZcDxUpdateMCCells_UpdateAllCellsButon = 1001;
        public static int ZcDxUpdateMCCells_SkipManuallyChangedCellsButon = 1002;

        public static string ZcDxWizardUnsavedDrawing = "ZcDxWizard.UnsavedDrawing";
        public static int ZcDxWizardUnsavedDrawing_SaveDrawingButon = 1001;

        public static string ZcDxWizardQuitWizard = "ZcDxWizard.QuitWizard";

        /// <summary>
        /// Two ints follow, the usual 1001 and 1002.
        /// </summary>
        public static string ZcTableInvalidTbCellValue = "ZcTable.InvalidTbCellValue";
        public static int ZcTableInvalidTbCellValue_ChangeDataTypeButon = 1001;
        public static int ZcTableInvalidTbCellValue_ChangeDataValueButon = 1002;

        public static string ZcTableLargeNBOfCells = "ZcTable.LargeNBOfCells";

        public static string ZcTableDetachDataLink = "ZcTable.DetachDataLink";

        public static string ZcDataLinkExcelNotFound = "ZcDataLink.ExcelNotFound";

        public static string ZcTableOverwriteStartingTable = "ZcTable.OverwriteStartingTable";
        /// <summary>
        /// A single int, 1001.
        /// </summary>
        public static int ZcTableOverwriteStartingTable_OverwriteButon = 1001;

        public static string ZcTableInvalidRange = "ZcTable.InvalidRange";

        public static string ZcDataLinkExcelSheetNotFound = "ZcDataLink.ExcelSheetNotFound";

        public static string ZcTableRangeOverlap = "ZcTable.RangeOverlap";

        public static string ZcTableRangeMismatch = "ZcTable.RangeMismatch";

        public static string ZcDataLinkInvalidRange = "ZcDataLink.InvalidRange";

        public static string ZcDataLinkInvalidExcelFile = "ZcDataLink.InvalidExcelFile";

        public static string ZcTableCanNotPasteIntoLockedCells = "ZcTable.CanNotPasteIntoLockedCells";

        public static string ZcDataLinkOverwrittenDatalinkCells = "ZcDataLink.OverwrittenDatalinkCells";
        /// <summary>
        /// Two ints for the data link id above.
        /// </summary>
        public static int ZcDataLinkOverwrittenDatalinkCells_UpdateCellsButon = 1001;
        public static int ZcDataLinkOverwrittenDatalinkCells_RetainCellsButon = 1002;


        /// <summary>
        /// Comes after a double blank line but is an ordinary id without ints.
        /// </summary>
        public static string ZcTableRemoveStartingTable = "ZcTable.RemoveStartingTable";

        public static string ZcDataLinkCannotUpdateData = "ZcDataLink.CannotUpdateData";

        public static string ZcBlockCircularBlockReference = "ZcBlock.CircularBlockReference";

        public static string ZcBlockCustomPropMightLost = "ZcBlock.CustomPropMightLost";
        /// <summary>
        /// Two ints, 1001 and 1002.
        /// </summary>
        public static int ZcBlockCustomPropMightLost_SetUniformScaleButon = 1001;
        public static int ZcBlockCustomPropMightLost_RetainCurrentScaleButon = 1002;

        public static string ZcBlockInvalidBlockName = "ZcBlock.InvalidBlockName";
        /// <summary>
        /// The suffix is "Continue2Buton", and the next group uses "Continue1Buton". The digits are
        /// part of the names only, and both values are 1001.
        /// </summary>
        public static int ZcBlockInvalidBlockName_Continue2Buton = 1001;

        /// <summary>
        /// The string is spelled "InvalidCoordianteVaule" exactly, and the field name follows it.
        /// </summary>
        public static string ZcBlockInvalidCoordianteVaule = "ZcBlock.InvalidCoordianteVaule";
        public static int ZcBlockInvalidCoordianteVaule_Continue1Buton = 1001;

        public static string ZcBlockNotModified = "ZcBlock.NotModified";

        public static string ZcBlockAnnotivePropertyChanged = "ZcBlock.AnnotivePropertyChanged";
        public static int ZcBlockAnnotivePropertyChanged_SaveChangesButon = 1001;
        public static int ZcBlockAnnotivePropertyChanged_NotSaveChangesButon = 1002;

        public static string ZcBlockFileNotFound = "ZcBlock.FileNotFound";

        public static string ZcBlockLibraryInvalid = "ZcBlock.LibraryInvalid";

        /// <summary>
        /// Separated from ZcBlockLibraryInvalid by a blank line, but it carries that id's prefix,
        /// which is what ties it to that id.
        /// </summary>
        public static int ZcBlockLibraryInvalid_RemoveRecordButon = 1001;
        public static int ZcBlockLibraryInvalid_KeepRecordButon = 1002;

        public static string ZcAuthEnvironChangesNotSaved = "ZcAuthEnviron.ChangesNotSaved";
        /// <summary>
        /// Two ints for this id, 1001 and 1002.
        /// </summary>
        public static int ZcAuthEnvironChangesNotSaved_SaveTheBlockButon = 1001;
        public static int ZcAuthEnvironChangesNotSaved_DiscardChangesButon = 1002;

        public static string ZcBlockCannotInsertAnnotiveBlocks = "ZcBlock.CannotInsertAnnotiveBlocks";

        public static string ZcAuthEnvironParameterChangesNotSaved = "ZcAuthEnviron.ParameterChangesNotSaved";
        /// <summary>
        /// Same pair of values as the group above, under a different prefix.
        /// </summary>
        public static int ZcAuthEnvironParameterChangesNotSaved_SaveTheParameterButon = 1001;
        public static int ZcAuthEnvironParameterChangesNotSaved_DiscardTheChangesButon = 1002;
            
            
        /// <summary>
        /// Follows two whitespace-only lines. It is an ordinary id.
        /// </summary>
        public static string ZcBlockRedefineBlock = "ZcBlock.RedefineBlock";
        
        /// <summary>
        /// A blank line separates it from its id, but the prefix ZcBlockRedefineBlock ties the two
        /// together.
        /// </summary>
        public static int ZcBlockRedefineBlock_RedefineBlockButon = 1001;

        public static string ZcPurgeConfirmSinglePurge = "ZcPurge.ConfirmSinglePurge";
        /// <summary>
        /// Two ints, 1001 and 1002.
        /// </summary>
        public static int ZcPurgeConfirmSinglePurge_PurgeThisItemButon = 1001;
        public static int ZcPurgeConfirmSinglePurge_SkipThisItemButon = 1002;

        public static string ZcTableMergeCells = "ZcTable.MergeCells";

        public static string ZcTableConfirmDeleteTableStyle = "ZcTable.ConfirmDeleteTableStyle";
        /// <summary>
        /// A single int for this id.
        /// </summary>
        public static int ZcTableConfirmDeleteTableStyle_DeleteTableStyleButon = 1001;

        public static string ZcTableRedefineCellStyle = "ZcTable.RedefineCellStyle";

        public static string ZcTableRedefineTableStyle = "ZcTable.RedefineTableStyle";

        /// <summary>
        /// Shares its last two parts with StandardInvalidNameTooLong but has a different first
        /// part. It is a separate id from the one ShowInvalidNameTooLongTD passes.
        /// </summary>
        public static string ZcSmNavInvalidNameTooLong = "ZcSmNav.InvalidName.TooLong";

        public static string ZcBlockBlockNameNotSpecified = "ZcBlock.BlockNameNotSpecified";

        public static string ZcAuthEnvironLookupParameterNotDefined = "ZcAuthEnviron.LookupParameterNotDefined";

        public static string ZcAuthEnvironNoErrorsFound = "ZcAuthEnviron.NoErrorsFound";

        public static string ZcBlockWriteBlockNoObjectsSelected = "ZcBlock.WriteBlockNoObjectsSelected";
        /// <summary>
        /// A single int, 1001.
        /// </summary>
        public static int ZcBlockWriteBlockNoObjectsSelected_SelectObjectsButon = 1001;

        public static string ZcBlockObjectsOnLockedLayer = "ZcBlock.ObjectsOnLockedLayer";

        public static string CUICannotCopyNestedToolbarFlyouts = "CUI.CannotCopyNestedToolbarFlyouts";

        public static string OpmNoObjectsFound = "Opm.NoObjectsFound";

        public static string DimMLeaderStyleRedefineStyle = "Dim.MLeaderStyle.RedefineStyle";
        /// <summary>
        /// Two ints for the multileader style id.
        /// </summary>
        public static int DimMLeaderStyleRedefineStyle_RedefineStyleButon = 1001;
        public static int DimMLeaderStyleRedefineStyle_DoNotRedefineStyleButon = 1002;

        /// <summary>
        /// This id and the next have three dot-separated parts, and the field names drop the dots.
        /// </summary>
        public static string OPMZcPEXCtlCannotModifyProperty = "OPM.ZcPEXCtl.CannotModifyProperty";

        public static string OPMZcPEXCtlPatternNameNotFound = "OPM.ZcPEXCtl.PatternNameNotFound";

        public static string PropertiesObjectsOnLockedLayers = "Properties.ObjectsOnLockedLayers";

        public static string PropertiesObjectsMoveToFrozenOrOffLayers = "Properties.ObjectsMoveToFrozenOrOffLayers";

        public static string DimensionNoDimensionsSelected = "Dimension.NoDimensionsSelected";

        public static string BlockCircularReferenceToTable = "Block.CircularReferenceToTable";

        public static string BlockCircularReference = "Block.CircularReference";

        public static string ZcDimRedefineDimStyle = "ZcDim.RedefineDimStyle";

        public static string ZcDimInvalidStyleName = "ZcDim.InvalidStyleName";

        public static string ZcLayerAppsOverwriteLayerState = "ZcLayerApps.OverwriteLayerState";

        /// <summary>
        /// The string keeps the spelling "DleteLayerState" exactly.
        /// </summary>
        public static string ZcLayerAppsDleteLayerState = "ZcLayerApps.DleteLayerState";

        public static string ZcAuthEnvironBTableErrorClosing = "ZcAuthEnviron.BTableErrorClosing";
        /// <summary>
        /// Two ints, 1001 and 1002.
        /// </summary>
        public static int ZcAuthEnvironBTableErrorClosing_SaveTheBTableButon = 1001;
        public static int ZcAuthEnvironBTableErrorClosing_ReturnToBTableButon = 1002;

        /// <summary>
        /// Spelled "Dunplicate" in both the field name and the string. Its ints carry the same
        /// spelling.
        /// </summary>
        public static string ZcAuthEnvironBTableAuditDunplicateRow = "ZcAuthEnviron.BTableAuditDunplicateRow";
        public static int ZcAuthEnvironBTableAuditDunplicateRow_DeleteRowButon = 1001;

        public static string ZcAuthEnvironBTableAuditDefinitionNotMatch = "ZcAuthEnviron.BTableAuditDefinitionNotMatch";
        /// <summary>
        /// A single int, 1001.
        /// </summary>
        public static int ZcAuthEnvironBTableAuditDefinitionNotMatch_AddRowButon = 1001;

        public static string ZcAuthEnvironBTableAuditEmptyCell = "ZcAuthEnviron.BTableAuditEmptyCell";

        public static string ZcAuthEnvironBTableAuditCellNotMatchConstant = "ZcAuthEnviron.BTableAuditCellNotMatchConstant";

        public static string ZcAuthEnvironBTableAuditReferenceNotFound = "ZcAuthEnviron.BTableAuditReferenceNotFound";

        public static string ZcAuthEnvironBTableAuditNotInValueSet = "ZcAuthEnviron.BTableAuditNotInValueSet";
        /// <summary>
        /// A single int, 1001.
        /// </summary>
        public static int ZcAuthEnvironBTableAuditNotInValueSet_UpdateValueButon = 1001;

        public static string ZcAuthEnvironBTableAuditNotInValueSetAndReadOnly = "ZcAuthEnviron.BTableAuditNotInValueSetAndReadOnly";

        public static string ZcAuthEnvironBTableAuditCellEvalError = "ZcAuthEnviron.BTableAuditCellEvalError";

        public static string ZcAuthEnvironBTableNoErrorsFound = "ZcAuthEnviron.BTableNoErrorsFound";

        public static string ZcAuthEnvironBTablePasteError = "ZcAuthEnviron.BTablePasteError";
        /// <summary>
        /// A single int, 1001.
        /// </summary>
        public static int ZcAuthEnvironBTablePasteError_ContinuePasteButon = 1001;

        public static string ZcAuthEnvironBTableInvalidCharacter = "ZcAuthEnviron.BTableInvalidCharacter";

        public static string ZcAuthEnvironBTableOutofValueSet = "ZcAuthEnviron.BTableOutofValueSet";

        public static string ZcLayerAppsLayerstateInvalidFile = "ZcLayerApps.LayerstateInvalidFile";

        /// <summary>
        /// Differs from the id above only by the trailing "2". The two are distinct strings.
        /// </summary>
        public static string ZcLayerAppsLayerstateInvalidFile2 = "ZcLayerApps.LayerstateInvalidFile2";

        public static string ZcLaytransChangesNotSaved = "ZcLaytrans.ChangesNotSaved";
        /// <summary>
        /// Two ints, 1001 and 1002.
        /// </summary>
        public static int ZcLaytransChangesNotSaved_TranslateAndSaveButon = 1001;
        public static int ZcLaytransChangesNotSaved_TranslateOnlyButon = 1002;

        public static string RibbonUnableToRemoveFromQAT = "Ribbon.UnableToRemoveFromQAT";

        public static string RibbonUnableToAddSeparatorIntoQAT = "Ribbon.UnableToAddSeparatorIntoQAT";

        public static string RibbonUnableToAddControlIntoQAT = "Ribbon.UnableToAddControlIntoQAT";

        public static string CUIImageNameInvalid = "CUI.ImageNameInvalid";

        public static string CUIReset = "CUI.Reset";
        /// <summary>
        /// Two ints for CUIReset. CUIRestoreBackup below repeats the same values.
        /// </summary>
        public static int CUIReset_CUIResetContinueButon = 1001;
        public static int CUIReset_CUIResetCancelButon = 1002;

        public static string CUIRestoreBackup = "CUI.RestoreBackup";
        public static int CUIRestoreBackup_CUIRestoreBackupContinueButon = 1001;
        public static int CUIRestoreBackup_CUIRestoreBackupCancelButon = 1002;

        public static string ZcUnderlayInvalidFile = "ZcUnderlay.InvalidFile";

        /// <summary>
        /// This prefix starts in lower case, while SeekFileNameTooLong further down uses "Seek".
        /// Both are passed exactly as written.
        /// </summary>
        public static string seekSaveChanges = "seek.SaveChanges";
        /// <summary>
        /// The suffixes differ only by the digits 1 and 2, which are part of the names. The values
        /// are 1001 and 1002.
        /// </summary>
        public static int seekSaveChanges_TranslateAndSave1Buton = 1001;
        public static int seekSaveChanges_TranslateAndSave2Buton = 1002;

        public static string seekWebsiteNotAvailable = "seek.WebsiteNotAvailable";

        public static string seekSaveFile = "seek.SaveFile";
        /// <summary>
        /// A single int, 1001.
        /// </summary>
        public static int seekSaveFile_SaveFileButon = 1001;

        /// <summary>
        /// The prefix is spelled "Pulish" in both the field names and the strings of this group.
        /// </summary>
        public static string PulishPresetInvalidResolution = "Pulish.PresetInvalidResolution";

        public static string PulishPresetNameExist = "Pulish.PresetNameExist";

        public static string PulishPresetInvalidName = "Pulish.PresetInvalidName";

        public static string PulishNoPreset = "Pulish.NoPreset";

        public static string PulishSaveDSD = "Pulish.SaveDSD";

        public static string PulishPresetIllegalChar = "Pulish.PresetIllegalChar";

        public static string ZcCmMgrDeleteDimParameter = "ZcCmMgr.DeleteDimParameter";        
        /// <summary>
        /// Two ints, 1001 and 1002.
        /// </summary>
        public static int ZcCmMgrDeleteDimParameter_ConvertDimensionalConstraintButon = 1001;
        public static int ZcCmMgrDeleteDimParameter_DeleteParameterNameButon = 1002;

        public static string ZcCmMgrDeleteUserParameter = "ZcCmMgr.DeleteUserParameter";
        /// <summary>
        /// A single int, 1001.
        /// </summary>
        public static int ZcCmMgrDeleteUserParameter_DeleteUserParameterButon = 1001;

        public static string ZcCmMgrDimOverConstrain = "ZcCmMgr.DimOverConstrain";
        /// <summary>
        /// Two ints, 1001 and 1002.
        /// </summary>
        public static int ZcCmMgrDimOverConstrain_CreateRefButon = 1001;
        public static int ZcCmMgrDimOverConstrain_ReselectButon = 1002;

        public static string ZcCmMgrAutoconNoTypeSelected = "ZcCmMgr.AutoconNoTypeSelected";

        public static string ZcCmMgrRefeditWithConstraint = "ZcCmMgr.RefeditWithConstraint";

        public static string ZcCmMgrReferencedInEquation = "ZcCmMgr.ReferencedInEquation";

        public static string ZcOpmExtZeroValueParameter = "ZcOpmExt.ZeroValueParameter";

        public static string ExportSelectWindowSuccessful = "Export.SelectWindowSuccessful";

        public static string ExportSelectWindow = "Export.SelectWindow";

        /// <summary>
        /// The string has three dot-separated parts and a capital "Seek", unlike the lower-case
        /// "seek" ids above.
        /// </summary>
        public static string SeekFileNameTooLong = "Seek.FileName.TooLong";

        public static string ZcCmMgrAlreadyInGroup = "ZcCmMgr.AlreadyInGroup";

        public static string ZcCmMgrEntityBlockSame = "ZcCmMgr.EntityBlockSame";

        public static string ZcCmMgrToleranceTooLarge = "ZcCmMgr.ToleranceTooLarge";
        /// <summary>
        /// A single int, 1001.
        /// </summary>
        public static int ZcCmMgrToleranceTooLarge_ProceedAutoConstrainButon = 1001;

        /// <summary>
        /// The string has three parts, "ZcCmMgr.Evaluation.Fail". The field name drops the dots.
        /// </summary>
        public static string ZcCmMgrEvaluationFail = "ZcCmMgr.Evaluation.Fail";

        public static string ZcCmMgrRelaxDragging = "ZcCmMgr.RelaxDragging";

        public static string ZcCmMgrDeleteDimConstraint = "ZcCmMgr.DeleteDimConstraint";

        public static string ZaldelixAppNoZcVBA = "ZaldelixApp.NoZcVBA";

        public static string ZcCmMgrConstrBarFilterZero = "ZcCmMgr.ConstrBarFilterZero";

        public static string ZcCmMgrCovertAssocDimTooMany = "ZcCmMgr.CovertAssocDimTooMany";

        public static string CUIFoldPanelContents = "CUI.FoldPanelContents";

        public static string ZcLayTransInvalidTransparencyValue = "ZcLayTrans.InvalidTransparencyValue";

        /// <summary>
        /// The Assoc ids down to AssocVariableEvaluationFail all end in ".Fail" and have no ints.
        /// </summary>
        public static string AssocSurfaceModificationFail = "AssocSurface.Modification.Fail";

        public static string AssocSurfaceCreationFail = "AssocSurface.Creation.Fail";

        public static string AssocNetworkEvaluationFail = "AssocNetwork.Evaluation.Fail";

        public static string AssocVariableEvaluationFail = "AssocVariable.Evaluation.Fail";

        /// <summary>
        /// A three-value group follows, 1001 to 1003.
        /// </summary>
        public static string ZcArrayArrayClose = "ZcArray.ArrayClose";
        public static int ZcArrayArrayClose_YesButon = 1001;
        public static int ZcArrayArrayClose_NoButon = 1002;
        /// <summary>
        /// The third value, after 1001 and 1002.
        /// </summary>
        public static int ZcArrayArrayClose_CancelButon = 1003;

        public static string ZcArrayMaxArrayObject = "ZcArray.MaxArrayObject";

        public static string MaterialsLibraryInUse = "Materials.LibraryInUse";

        /// <summary>
        /// This is the Mac variant of the id ShowCurrentLayerOff passes. That helper never selects
        /// it.
        /// </summary>
        public static string LayerManagerCurrentLayerOffMac = "LayerManager.CurrentLayerOffMac";

        /// <summary>
        /// This is the Mac variant of the id ShowLayerCannotFreeze passes. That helper never
        /// selects it.
        /// </summary>
        public static string LayerManagerLayerCannotFreezeMac = "LayerManager.LayerCannotFreezeMac";

        public static string ZcContentBlockImportSingle = "ZcContent.BlockImportSingle";

        public static string ZcContentBlockImportMultiple = "ZcContent.BlockImportMultiple";

        public static string CustomizationSaveChanges = "Customization.SaveChanges";

        /// <summary>
        /// Three ints follow, 1001 to 1003.
        /// </summary>
        public static string TextFindBlockRef = "TextFind.BlockRef";
        public static int TextFindBlockRef_ReplaceAllButon = 1001;
        public static int TextFindBlockRef_ReplaceThisButon = 1002;
        /// <summary>
        /// The third value of this group.
        /// </summary>
        public static int TextFindBlockRef_SkipButon = 1003;

        public static string LayerManagerDeletedBlockRefs = "LayerManager.DeletedBlockRefs";

        public static string LayerManagerLayerDeleteMac = "LayerManager.LayerDeleteMac";
        /// <summary>
        /// Three ints, 1001 to 1003.
        /// </summary>
        public static int LayerManagerLayerDeleteMac_DeleteLayerAndObjectsButon = 1001;
        public static int LayerManagerLayerDeleteMac_DeleteLayerAndMoveObjectsButon = 1002;
        /// <summary>
        /// Written "Calcel_Delete" in the name. The value is 1003.
        /// </summary>
        public static int LayerManagerLayerDeleteMac_Calcel_DeleteButon = 1003;

        /// <summary>
        /// Three dot-separated parts. The field name drops the dots.
        /// </summary>
        public static string ZcSynergyViewUpdateAssociativeAnnotations = "ZcSynergy.ViewUpdate.AssociativeAnnotations";

        public static string ZcSynergyDeferUpdatesQueuedChanges = "ZcSynergy.DeferUpdates.QueuedChanges";

        public static string ZcSynergyVIEWBASEUnresolved = "ZcSynergy.VIEWBASE.Unresolved";

        public static string ZcSynergyLODUnresolved = "ZcSynergy.LOD.Unresolved";

        public static string ZcSynergyInventorReferencesOutOfDate = "ZcSynergy.InventorReferences.OutOfDate";

        public static string ZcTranslatorsRunTranslationInBackground = "ZcTranslators.RunTranslationInBackground";

        public static string ZcTranslatorsTranslationProcessIsRunning = "ZcTranslators.TranslationProcessIsRunning";

        public static string ZcTranslatorsRunExportTranslationInBackground = "ZcTranslators.RunExportTranslationInBackground";

        public static string ZcTranslatorsExportTranslationProcessIsRunning = "ZcTranslators.ExportTranslationProcessIsRunning";

        public static string ZaldeLixEvnoTecMediumTexDownloadError = "ZaldeLix.EvnoTecMediumTexDownloadError";

        public static string ZaldeLixEvnoTecMediumTexTobeInstalled = "ZaldeLix.EvnoTecMediumTexTobeInstalled";

        public static string LayerManagerDeleteGroupWarning = "LayerManager.DeleteGroupWarning";
        /// <summary>
        /// Two ints, 1001 and 1002.
        /// </summary>
        public static int LayerManagerDeleteGroupWarning_DeleteGroupWithoutLayersButon = 1001;
        public static int LayerManagerDeleteGroupWarning_DeleteGroupAndLayersButon = 1002;

        public static string LayerManagerNoMatchingLayers = "LayerManager.NoMatchingLayers";
        /// <summary>
        /// Two ints for this group.
        /// </summary>
        public static int LayerManagerNoMatchingLayers_EditTheGroupButon = 1001;
        public static int LayerManagerNoMatchingLayers_CreateGroupAnywayButon = 1002;

        public static string LayerManagerHideSystemGroup = "LayerManager.HideSystemGroup";

        public static string ZcSynergyLabelExcludeCharactersInvalid = "ZcSynergy.LabelExcludeCharacters.Invalid";

        public static string ZcSynergyFinishSymbolSketchSaveExit = "ZcSynergy.FinishSymbolSketch.SaveExit";
        /// <summary>
        /// Two ints, 1001 and 1002.
        /// </summary>
        public static int ZcSynergyFinishSymbolSketchSaveExit_SaveSymbolSketchButon = 1001;
        public static int ZcSynergyFinishSymbolSketchSaveExit_DiscardSymbolSketchChangesButon = 1002;

        public static string ZcSynergyFinishSymbolSketchInvalidSymbol = "ZcSynergy.FinishSymbolSketch.InvalidSymbol";
        /// <summary>
        /// Same pair of values, tied to the invalid-symbol id by prefix.
        /// </summary>
        public static int ZcSynergyFinishSymbolSketchInvalidSymbol_DiscardInvalidChangesButon = 1001;
        public static int ZcSynergyFinishSymbolSketchInvalidSymbol_RepairSymbolButon = 1002;

        public static string ZcSynergyFinishSymbolSketchDeleteSymbol = "ZcSynergy.FinishSymbolSketch.DeleteSymbol";

        public static string ZcSynergyOpenDrawingLostFunctionality = "ZcSynergy.OpenDrawing.LostFunctionality";

        public static string ZcSmNavLayoutIssueWithDrawing = "ZcSmNav.Layout.IssueWithDrawing";
        /// <summary>
        /// This group starts at 1002 and has no 1001 entry. Values are not always counted from
        /// 1001.
        /// </summary>
        public static int ZcSmNavLayoutIssueWithDrawing_DuplicateButon = 1002;
        /// <summary>
        /// Second and last value of this group, 1003.
        /// </summary>
        public static int ZcSmNavLayoutIssueWithDrawing_DiscardDuplicateButon = 1003;

        public static string ZcSmNavLayoutMissing = "ZcSmNav.Layout.Missing";
        /// <summary>
        /// Three ints, 1001 to 1003.
        /// </summary>
        public static int ZcSmNavLayoutMissing_RemoveLayoutButon = 1001;
        public static int ZcSmNavLayoutMissing_RemapLayoutButon = 1002;
        public static int ZcSmNavLayoutMissing_BrowseRemapLayoutButon = 1003;

        public static string ZcSmNavLayoutDrawingMissing = "ZcSmNav.Layout.DrawingMissing";
        /// <summary>
        /// The suffix repeats "ZcSmNav" after the id prefix. Only the leading prefix ties the int
        /// to its id.
        /// </summary>
        public static int ZcSmNavLayoutDrawingMissing_ZcSmNav_RemoveLayoutButon = 1001;
        public static int ZcSmNavLayoutDrawingMissing_ZcSmNav_BrowseRemapLayoutButon = 1002;

        /// <summary>
        /// Three dot-separated parts. The field name drops both dots.
        /// </summary>
        public static string ZaldeLixZcCloudConnectSyncFileNotSaved = "ZaldeLix.ZcCloudConnect.SyncFileNotSaved";

        public static string ZcCloudCreateFolderExists = "ZcCloud.CreateFolderExists";

        public static string ZcCloudCreateFolderPathnameLength = "ZcCloud.CreateFolderPathnameLength";

        public static string ZcCloudCreateFolderInvalid = "ZcCloud.CreateFolderInvalid";

        public static string ZcSynergyViewStyleRestoreDefaults = "ZcSynergy.ViewStyle.RestoreDefaults";

        public static string ZcSmNavCalloutBlockImportSingle = "ZcSmNav.CalloutBlock.ImportSingle";
        /// <summary>
        /// Declared out of numeric order, with 1002 before 1001, here and in the group below.
        /// Declaration order says nothing about value order.
        /// </summary>
        public static int ZcSmNavCalloutBlockImportSingle_SingleFileOneBlockButon = 1002;
        public static int ZcSmNavCalloutBlockImportSingle_SingleFileMultipleBlockButon = 1001;

        public static string ZcSmNavCalloutBlockImportMultiple = "ZcSmNav.CalloutBlock.ImportMultiple";
        /// <summary>
        /// 1002 again comes first, as in the group above.
        /// </summary>
        public static int ZcSmNavCalloutBlockImportMultiple_MultipleFileOneBlockButon = 1002;
        public static int ZcSmNavCalloutBlockImportMultiple_MultipleFileMultipleBlockButon = 1001;

        public static string ZcSmNavProjectManagerProjectsFolderCreation = "ZcSmNav.ProjectManager.ProjectsFolderCreation";
        /// <summary>
        /// Two ints, 1001 and 1002.
        /// </summary>
        public static int ZcSmNavProjectManagerProjectsFolderCreation_UseDocumentsFolderButon = 1001;
        public static int ZcSmNavProjectManagerProjectsFolderCreation_SELECTFOLDERButon = 1002;

        public static string ZcLayerAppsLayerNotMerged = "ZcLayerApps.LayerNotMerged";

        public static string ZcLayerAppsLayerMergeVerify = "ZcLayerApps.LayerMergeVerify";

        public static string ZcBlockMismatchGeoCS = "ZcBlock.MismatchGeoCS";

        public static string ZcPointCloudCompatibility = "ZcPointCloud.Compatibility";

        public static string ZcPointCloudGeoMismatch = "ZcPointCloud.GeoMismatch";

        public static string ZcDwgFeedSaveFile = "ZcDwgFeed.SaveFile";
        /// <summary>
        /// Two ints for this id.
        /// </summary>
        public static int ZcDwgFeedSaveFile_SaveButon = 1001;
        public static int ZcDwgFeedSaveFile_SyncToA360Buton = 1002;

        public static string PhotoViewerFileNotFound = "PhotoViewer.FileNotFound";

        public static string PhotoViewerInvalidFileFormat = "PhotoViewer.InvalidFileFormat";

        public static string PhotoViewerFileOrFolderNotFound = "PhotoViewer.FileOrFolderNotFound";

        public static string ZaldeLixZcCloudConnectDocCloseBlocker = "ZaldeLix.ZcCloudConnect.DocCloseBlocker";

        public static string ZcAuthEnvironNotShowBlockActionPanel = "ZcAuthEnviron.NotShowBlockActionPanel";

        public static string RenderNoFacesToRender = "Render.NoFacesToRender";

        public static string RenderOutOfMemory = "Render.OutOfMemory";

        public static string RenderSoftOutOfMemory = "Render.SoftOutOfMemory";

        /// <summary>
        /// The string has three parts, "Render.IBL.WarnSetBackgroundWithDisplayImageOn".
        /// </summary>
        public static string RenderIBLWarnSetBackgroundWithDisplayImageOn = "Render.IBL.WarnSetBackgroundWithDisplayImageOn";

        public static string ZcCoreDeleteKey = "ZcCore.DeleteKey";

        public static string PdfImportNoDataImported = "PdfImport.NoDataImported";

        public static string PdfImportNoRasterDataImported = "PdfImport.NoRasterDataImported";

        public static string PdfImportReadOnlyPDFImportImagePath = "PdfImport.ReadOnlyPDFImportImagePath";

        public static string ZcPlotGuiUnsupportedPaperSize = "ZcPlotGui.UnsupportedPaperSize";
        /// <summary>
        /// Two ints, 1001 and 1002.
        /// </summary>
        public static int ZcPlotGuiUnsupportedPaperSize_UseDefaultPaperSizeButon = 1001;
        public static int ZcPlotGuiUnsupportedPaperSize_UseOriginalPaperSizeButon = 1002;

        public static string ZaldelixExternalReferenceApplyPath = "Zaldelix.ExternalReferenceApplyPath";

        public static string SaveToWebMobileNoInternetConn = "SaveToWebMobile.NoInternetConn";

        public static string SaveToWebMobileFailDownloadInstall = "SaveToWebMobile.FailDownloadInstall";

        public static string SaveToWebMobileUpdateAvailable = "SaveToWebMobile.UpdateAvailable";

        public static string SaveToWebMobileFeatureNotAvailable = "SaveToWebMobile.FeatureNotAvailable";

        public static string ShareViewProcessingInProgress = "ShareView.ProcessingInProgress";

        public static string CompareExportProcessingInProgress = "CompareExport.ProcessingInProgress";

        /// <summary>
        /// The id string itself contains an underscore, "SelectObjects_LayerNotVisible".
        /// </summary>
        public static string ZcPurgeSelectObjects_LayerNotVisible = "ZcPurge.SelectObjects_LayerNotVisible";
        /// <summary>
        /// Because the id has an underscore, these int names hold several underscores before their
        /// own suffix. Splitting an int name at its first underscore would not recover the id field
        /// name.
        /// </summary>
        public static int ZcPurgeSelectObjects_LayerNotVisible_Button_turn_on_layerButon = 1001;
        public static int ZcPurgeSelectObjects_LayerNotVisible_Button_not_turn_on_layerButon = 1002;

        /// <summary>
        /// Same underscore pattern as the group above.
        /// </summary>
        public static string ZcPurgeSelectObjects_VPFrozen = "ZcPurge.SelectObjects_VPFrozen";
        /// <summary>
        /// Two ints, 1001 and 1002.
        /// </summary>
        public static int ZcPurgeSelectObjects_VPFrozen_Button_turn_on_VP_layerButon = 1001;
        public static int ZcPurgeSelectObjects_VPFrozen_Button_not_turn_on_VP_layerButon = 1002;

        /// <summary>
        /// The prefix is spelled "Commad" in both this id and the next.
        /// </summary>
        public static string CommadNotAllowedInCompare = "Commad.NotAllowedInCompare";

        public static string CommadNotAllowedInXCompare = "Commad.NotAllowedInXCompare";
        
        public static string DWGCompareIsResultDrawing = "DWGCompare.IsResultDrawing";

        public static string AutoLISPSelectAutoLISPExtension = "AutoLISP.SelectAutoLISPExtension";
        /// <summary>
        /// Two ints, 1001 and 1002.
        /// </summary>
        public static int AutoLISPSelectAutoLISPExtension_SelectVSCodeExtensionButon = 1001;
        public static int AutoLISPSelectAutoLISPExtension_SelectVisualLISPButon = 1002;
 
        public static string AutoLISPPromptRestartZaldelix = "AutoLISP.PromptRestartZaldelix";

        public static string ShareUploadInProgress = "Share.UploadInProgress";
        /// <summary>
        /// Two ints for this id.
        /// </summary>
        public static int ShareUploadInProgress_ContinueUploadingButon = 1001;
        public static int ShareUploadInProgress_CancelUploadingButon = 1002;

        public static string ZcAuthEnvironInsertDupNameBlock = "ZcAuthEnviron.InsertDupNameBlock";
        /// <summary>
        /// The suffix names end in "ButtonButon". That is part of the names, and the values run
        /// from 1001 to 1003.
        /// </summary>
        public static int ZcAuthEnvironInsertDupNameBlock_RedefineBlockAndUpdateButtonButon = 1001;
        public static int ZcAuthEnvironInsertDupNameBlock_UnRedefineBlockButtonButon = 1002;
        /// <summary>
        /// Third value of this group.
        /// </summary>
        public static int ZcAuthEnvironInsertDupNameBlock_RenameBlockButtonButon = 1003;

        public static string ZcTraceLogoffWhileTraceOpen = "ZcTrace.LogoffWhileTraceOpen";

        public static string ZcTraceNotEntitled = "ZcTrace.NotEntitled";

        public static string MainFrameCommandLineHideWindow = "MainFrame.CommandLineHideWindow";

        public static string HatchOpenBoundary = "Hatch.OpenBoundary";

        public static string MTextUnsavedChanges = "MText.UnsavedChanges";

        public static string DWGRecoveryDrawingRecovery = "DWGRecovery.DrawingRecovery";

        public static string CustomizationUnsavedCUIChanges = "Customization.UnsavedCUIChanges";

        public static string ColorDlgMissingColorBook = "ColorDlg.MissingColorBook";

        public static string MTextStyleChange = "MText.StyleChange";

        public static string MTextWarningAboutBullets = "MText.WarningAboutBullets";

        public static string MTextWarningAboutPasting = "MText.WarningAboutPasting";

        /// <summary>
        /// Also the start of the ".WithoutDoNotShow" id declared far above. This one and
        /// MTEXTAutoStackProperties2 are separate ids.
        /// </summary>
        public static string MTEXTAutoStackProperties1 = "MTEXT.AutoStackProperties1";

        public static string MTEXTAutoStackProperties2 = "MTEXT.AutoStackProperties2";

        public static string SceneUIViewportLightingMode = "SceneUI.ViewportLightingMode";

        public static string SceneUISunlightAndExposure = "SceneUI.SunlightAndExposure";

        public static string ZcPlotGuiPlotScaleConfirm = "ZcPlotGui.PlotScaleConfirm";

        public static string ZcPublishSaveSheetList = "ZcPublish.SaveSheetList";

        public static string MaterialsSynchronizeMaps = "Materials.SynchronizeMaps";

        public static string MaterialsDesynchronizeMaps = "Materials.DesynchronizeMaps";

        public static string ScaleListResetScaleList = "ScaleList.ResetScaleList";

        public static string PlotShadePlot = "Plot.ShadePlot";

        public static string ZcPublishDSDSettingConflict = "ZcPublish.DSDSettingConflict";

        public static string PlotAndPublishCancelEntireSheet = "PlotAndPublish.CancelEntireSheet";

        public static string PlotAndPublishCancelEntireJob = "PlotAndPublish.CancelEntireJob";

        public static string ZcPlotGuiPlotFileExists = "ZcPlotGui.PlotFileExists";

        public static string EnterpriseWorkspaceCannotSaveChanges = "EnterpriseWorkspace.CannotSaveChanges";

        public static string DgnUIDGNImportUnsupportObjects = "DgnUI.DGNImportUnsupportObjects";

        public static string PlotProcessingBackgroundJob = "Plot.ProcessingBackgroundJob";

        public static string SceneUIPhotometricDistantLights = "SceneUI.PhotometricDistantLights";

        public static string DrawingOpenForeignDWGFile = "DrawingOpen.ForeignDWGFile";

        public static string DgnUIUnsupportDGNExportObjects = "DgnUI.UnsupportDGNExportObjects";

        public static string ActionRecorderPlaybackComplete = "ActionRecorder.PlaybackComplete";

        public static string ActionRecorderInconsistency = "ActionRecorder.Inconsistency";

        public static string ActionRecorderValueNotRecorded = "ActionRecorder.ValueNotRecorded";

        public static string ZaldelixLowMemoryAlert = "Zaldelix.LowMemoryAlert";

        public static string LayerWalkLayerStatesChange = "LayerWalk.LayerStatesChange";

        public static string AutoLISPLoadSettings = "AutoLISP.LoadSettings";

        public static string VMToolsUIWalkFlyToPerspectiveView = "VMToolsUI.WalkFlyToPerspectiveView";
        
        public static string ConvertHatchObjectsWarning = "Convert.HatchObjectsWarning";

        public static string RecoverAllWarning = "RecoverAll.Warning";

        public static string MaterialDeleteNestedMaps = "Material.DeleteNestedMaps";

        /// <summary>
        /// The field name and the string differ: the field is ZwCADDWGAssociation, while the id is
        /// "ZaldeLix.DWGAssociation". Only the string reaches CreateFromFile.
        /// </summary>
        public static string ZwCADDWGAssociation = "ZaldeLix.DWGAssociation";

        public static string ZcGeoLocationUITimeZoneUpdated = "ZcGeoLocationUI.TimeZoneUpdated";

        public static string ZcGeoLocationUIMultipleLocationsFound = "ZcGeoLocationUI.MultipleLocationsFound";

        public static string ZcGeoLocationUIInitialNotification = "ZcGeoLocationUI.InitialNotification";

        public static string ZcGeoLocationUIUnitMismatch = "ZcGeoLocationUI.UnitMismatch";
        /// <summary>
        /// Two ints, 1001 and 1002.
        /// </summary>
        public static int ZcGeoLocationUIUnitMismatch_ResetButon = 1001;
        public static int ZcGeoLocationUIUnitMismatch_ContinueButon = 1002;

        public static string ZcGeoLocationUIPlotLiveMapWarning = "ZcGeoLocationUI.PlotLiveMapWarning";

        public static string AdRefManRemoveFolderPaths = "AdRefMan.RemoveFolderPaths";

        public static string AdRefManAddXRefs = "AdRefMan.AddXRefs";

        public static string MTEUnknownTextFonts = "MTE.UnknownTextFonts";

        public static string DigitalSignaturesUnsupportedDrawingFormat = "DigitalSignatures.UnsupportedDrawingFormat";

        public static string VMToolsUIOverwriteAnimationFrames = "VMToolsUI.OverwriteAnimationFrames";

        public static string UnitsInsertUnits = "Units.InsertUnits";

        public static string UnitsRenderEngine = "Units.RenderEngine";

        public static string QPSwitchToFloatMode = "QP.SwitchToFloatMode";

        public static string QPRemoveUndefObjType = "QP.RemoveUndefObjType";

        public static string QPOffPanelWarning = "QP.OffPanelWarning";

        public static string QPDockToRibbon = "QP.DockToRibbon";

        public static string RollOverRestoreDefault = "RollOver.RestoreDefault";
        /// <summary>
        /// Two ints, 1001 and 1002.
        /// </summary>
        public static int RollOverRestoreDefault_RestoreSettingsButon = 1001;
        public static int RollOverRestoreDefault_KeepCustomButon = 1002;

        public static string QPRestoreDefault = "QP.RestoreDefault";
        /// <summary>
        /// Same values as the group above, under a different prefix.
        /// </summary>
        public static int QPRestoreDefault_RestorQPeSettingsButon = 1001;
        public static int QPRestoreDefault_KeepQPCustomButon = 1002;

        public static string QPSyncWithTooptip = "QP.SyncWithTooptip";

        public static string DGNUIIncompatibleSeedFileSettings = "DGNUI.IncompatibleSeedFileSettings";
        /// <summary>
        /// A single int, 1001.
        /// </summary>
        public static int DGNUIIncompatibleSeedFileSettings_ContinueExportButon = 1001;

        public static string ZaldelixRenameSheetLayout = "Zaldelix.RenameSheetLayout";
        /// <summary>
        /// Three ints, 1001 to 1003.
        /// </summary>
        public static int ZaldelixRenameSheetLayout_RenameLayoutAndSheetButon = 1001;
        public static int ZaldelixRenameSheetLayout_RenameLayoutOnlyButon = 1002;
        public static int ZaldelixRenameSheetLayout_DiscardNameChangeButon = 1003;

        public static string ZaldelixRenameSheetSetLocked = "Zaldelix.RenameSheetSetLocked";
        /// <summary>
        /// Two ints, 1001 and 1002.
        /// </summary>
        public static int ZaldelixRenameSheetSetLocked_RenameOnlyLayoutButon = 1001;
        public static int ZaldelixRenameSheetSetLocked_CancelRenameButon = 1002;

        public static string CustomizationUndefinedObjectType = "Customization.UndefinedObjectType";

        public static string CustomizationComfirmCopytoRibbonPanels = "Customization.ComfirmCopytoRibbonPanels";

        public static string ZcPublish3DDWFCreated = "ZcPublish.3DDWFCreated";

        /// <summary>
        /// The string contains "gcnew" in its second part and is passed exactly as written.
        /// </summary>
        public static string LayerManagergcnewLayerFilteredWarning = "LayerManager.gcnewLayerFilteredWarning";

        public static string ScaleListLargeScaleAlert = "ScaleList.LargeScaleAlert";

        public static string AssocFilletExplodePolyline = "AssocFillet.ExplodePolyline";

        public static string ZcDxWizardRemoveFolder = "ZcDxWizard.RemoveFolder";

        public static string ZcDxWizardRemoveDrawing = "ZcDxWizard.RemoveDrawing";

        public static string ZcDxWizardRemoveDrawings = "ZcDxWizard.RemoveDrawings";

        public static string ZcSubDUnsupportedSubObject = "ZcSubD.UnsupportedSubObject";

        public static string ZcSubDUnsupportedObject = "ZcSubD.UnsupportedObject";

        public static string ZcSubDConvertToMesh = "ZcSubD.ConvertToMesh";
        /// <summary>
        /// Two ints, 1001 and 1002.
        /// </summary>
        public static int ZcSubDConvertToMesh_FilterObjectsButon = 1001;
        public static int ZcSubDConvertToMesh_ConvertObjectsButon = 1002;

        public static string ZcSubDMinSmoothLevel = "ZcSubD.MinSmoothLevel";

        public static string ZcSubDMaxSmoothLevel = "ZcSubD.MaxSmoothLevel";

        public static string ZcSubDMeshSmoothInvalidSelection = "ZcSubD.MeshSmoothInvalidSelection";

        public static string ZcSubDMeshSmoothTooManyFaces = "ZcSubD.MeshSmoothTooManyFaces";

        public static string ZcSubDMeshSmoothNonPrimitiveObject = "ZcSubD.MeshSmoothNonPrimitiveObject";
        /// <summary>
        /// Two ints for this id.
        /// </summary>
        public static int ZcSubDMeshSmoothNonPrimitiveObject_CreateMeshButon = 1001;
        public static int ZcSubDMeshSmoothNonPrimitiveObject_DoNotConvertToMeshButon = 1002;

        public static string ZcSubDTessellationDialogBoxInvalidEntry = "ZcSubD.TessellationDialogBoxInvalidEntry";

        public static string ZcSubDMeshPrimitiveDialogBoxInvalidEntry = "ZcSubD.MeshPrimitiveDialogBoxInvalidEntry";

        public static string ZcSubDConvertToASM = "ZcSubD.ConvertToASM";
        /// <summary>
        /// Three ints, 1001 to 1003.
        /// </summary>
        public static int ZcSubDConvertToASM_FilterMeshObjectsButon = 1001;
        public static int ZcSubDConvertToASM_ConvertToSmoothASMButon = 1002;
        public static int ZcSubDConvertToASM_ConvertToFacetedASMButon = 1003;

        public static string ZcSubDCannotRefineAtMinLevel = "ZcSubD.CannotRefineAtMinLevel";

        public static string ZcSubDOptionsDialogBoxInvalidEntry = "ZcSubD.OptionsDialogBoxInvalidEntry";

        /// <summary>
        /// This id and the next keep the spelling "Reuild" exactly.
        /// </summary>
        public static string ZcGuSMReuildSurfaceDialogBoxInvalidEntry = "ZcGuSM.ReuildSurfaceDialogBoxInvalidEntry";

        public static string ZcGuSMReuildCurveDialogBoxInvalidEntry = "ZcGuSM.ReuildCurveDialogBoxInvalidEntry";

        /// <summary>
        /// The string keeps the spelling "ConersonToASpline".
        /// </summary>
        public static string ZcSMConersonToASpline = "ZcSM.ConersonToASpline";

        public static string ZcGuSMInvalidEntry = "ZcGuSM.InvalidEntry";

        public static string ConstraintNonAssociativeSelection = "Constraint.NonAssociativeSelection";

        public static string ZcParameterParameterFiltered = "ZcParameter.ParameterFiltered";

        public static string ConstraintOverConstraint = "Constraint.OverConstraint";

        public static string ConstraintNonDimConstraintSelection = "Constraint.NonDimConstraintSelection";

        public static string ConstraintWouldOverContrain = "Constraint.WouldOverContrain";

        public static string Printing3DPrepareModel = "Printing3D.PrepareModel";

        public static string ZaldelixUnresolvedReferenceFiles = "Zaldelix.UnresolvedReferenceFiles";
        /// <summary>
        /// Two ints, 1001 and 1002.
        /// </summary>
        public static int ZaldelixUnresolvedReferenceFiles_UpdateLocationButon = 1001;
        public static int ZaldelixUnresolvedReferenceFiles_IgnoreUnresolvedRefButon = 1002;

        public static string ZaldelixUnresolvedReferenceFilesWithPathMap = "Zaldelix.UnresolvedReferenceFilesWithPathMap";
        /// <summary>
        /// The names end in "2Buton" here, and 1003 is declared between 1001 and 1002. Declaration
        /// order and value order differ again.
        /// </summary>
        public static int ZaldelixUnresolvedReferenceFilesWithPathMap_UpdateLocation2Buton = 1001;
        /// <summary>
        /// 1003 sits in the middle of this group by declaration.
        /// </summary>
        public static int ZaldelixUnresolvedReferenceFilesWithPathMap_XrefPathMapping2Buton = 1003;
        public static int ZaldelixUnresolvedReferenceFilesWithPathMap_IgnoreUnresolvedRef2Buton = 1002;

        public static string ZaldelixDigitallySignedDWFx = "Zaldelix.DigitallySignedDWFx";

        public static string BEDITConstraintsFound = "BEDIT.ConstraintsFound";

        public static string ConstraintDynamicBlockGripsWillBeHidden = "Constraint.DynamicBlockGripsWillBeHidden";

        /// <summary>
        /// A long id with the same two suffixes and values as ZcAuthEnvironParameterChangesNotSaved
        /// further up. The prefixes keep the groups apart.
        /// </summary>
        public static string ZcAuthEnvironParameterChangesNotSavedUnderConstrainedClosingEditor = "ZcAuthEnviron.ParameterChangesNotSavedUnderConstrainedClosingEditor";
        public static int ZcAuthEnvironParameterChangesNotSavedUnderConstrainedClosingEditor_SaveTheParameterButon = 1001;
        public static int ZcAuthEnvironParameterChangesNotSavedUnderConstrainedClosingEditor_DiscardTheChangesButon = 1002;

        public static string ZcAuthEnvironParameterChangesNotSavedUnderConstrained = "ZcAuthEnviron.ParameterChangesNotSavedUnderConstrained";
        /// <summary>
        /// A single int, 1001.
        /// </summary>
        public static int ZcAuthEnvironParameterChangesNotSavedUnderConstrained_SaveItButon = 1001;

        public static string CUIDeleteUnreferencedImage = "CUI.DeleteUnreferencedImage";

        public static string CUIDeleteReferencedImage = "CUI.DeleteReferencedImage";

        public static string CUIImageNameAlreadyExist = "CUI.ImageNameAlreadyExist";

        public static string ZaldelixUnresolvedFontFiles = "Zaldelix.UnresolvedFontFiles";
        /// <summary>
        /// Two ints, 1001 and 1002.
        /// </summary>
        public static int ZaldelixUnresolvedFontFiles_UpdateFontButon = 1001;
        public static int ZaldelixUnresolvedFontFiles_IgnoreUnresolvedFontButon = 1002;

        public static string HatchFrozenLayer = "Hatch.FrozenLayer";

        public static string HatchDrawingHasLargeHatches = "Hatch.DrawingHasLargeHatches";

        public static string ZaldeLixEvnoTecMaterialLibNotInstalled = "ZaldeLix.EvnoTecMaterialLibNotInstalled";

        public static string ZaldeLixEvnoTecMaterialTexNotInstalled = "ZaldeLix.EvnoTecMaterialTexNotInstalled";

        public static string ZaldeLixEvnoTecMaterialLibNotFound = "ZaldeLix.EvnoTecMaterialLibNotFound";

        public static string ZaldeLixEvnoTecMaterialTexNotFound = "ZaldeLix.EvnoTecMaterialTexNotFound";

        public static string MaterialUIMaterialInUse = "MaterialUI.MaterialInUse";

        public static string MaterialUIMigrateMaterial = "MaterialUI.MigrateMaterial";

        public static string PlotGuiPlotModelSpaceAlert = "PlotGui.PlotModelSpaceAlert";
        /// <summary>
        /// The int names contain 181 and 182, but their values are 1001 and 1002. Numbers inside a
        /// name are not the value.
        /// </summary>
        public static int PlotGuiPlotModelSpaceAlert_TaskPlotDialogButton_181Buton = 1001;
        public static int PlotGuiPlotModelSpaceAlert_TaskPlotDialogButton_182Buton = 1002;

        public static string ZaldeLixUnsupportedObjects = "ZaldeLix.UnsupportedObjects";
        /// <summary>
        /// Names end in "_ButtonButon". The values are 1001 to 1003.
        /// </summary>
        public static int ZaldeLixUnsupportedObjects_ShowObjectsIfAvailable_ButtonButon = 1001;
        public static int ZaldeLixUnsupportedObjects_ShowBoundingBox_ButtonButon = 1002;
        public static int ZaldeLixUnsupportedObjects_DoNotShowUnsupportedObjects_ButtonButon = 1003;

        public static string ZaldeLixCleanScreenOn = "ZaldeLix.CleanScreenOn";

        public static string ZaldeLixRenderScaleSettings = "ZaldeLix.RenderScaleSettings";
        /// <summary>
        /// Two ints, 1001 and 1002.
        /// </summary>
        public static int ZaldeLixRenderScaleSettings_ConvertToMetersButon = 1001;
        public static int ZaldeLixRenderScaleSettings_CancelRenderButon = 1002;

        /// <summary>
        /// Two ids in a row. This one has no ints, and the ints that follow belong to
        /// ZcArrayCustomObjSelected by prefix.
        /// </summary>
        public static string ZcArrayCreateNonAssocArrayForCustomObj = "ZcArray.CreateNonAssocArrayForCustomObj";
        public static string ZcArrayCustomObjSelected = "ZcArray.CustomObjSelected";
        /// <summary>
        /// Tied by prefix to the id on the line above, not to the one before it.
        /// </summary>
        public static int ZcArrayCustomObjSelected_NonAssocButon = 1001;
        public static int ZcArrayCustomObjSelected_RemoveCustomObjButon = 1002;

        public static string ZcSynergyViewSTDHighResolution = "ZcSynergy.ViewSTD.HighResolution";

        public static string ZcSynergyUnresolvedInventorFiles = "ZcSynergy.UnresolvedInventorFiles";
        /// <summary>
        /// A single int, 1001.
        /// </summary>
        public static int ZcSynergyUnresolvedInventorFiles_SelectProjectButon = 1001;

        public static string ZcSynergyViewUpdateAssociativeLossDetected = "ZcSynergy.ViewUpdate.AssociativeLossDetected";

        public static string ZcSynergyPublishNotification = "ZcSynergy.PublishNotification";

        public static string ZcSynergyUnresolvedBeingOpened = "ZcSynergy.UnresolvedBeingOpened";

        public static string ZaldeLixEvnoTecMediumTexNotInstalled = "ZaldeLix.EvnoTecMediumTexNotInstalled";

        public static string ZaldeLixEvnoTecMediumTexNotInstalledLight = "ZaldeLix.EvnoTecMediumTexNotInstalledLight";

        public static string ZcArrayEditSource = "ZcArray.EditSource";

        public static string HatchDuplicatePatternSelected = "Hatch.DuplicatePatternSelected";
        /// <summary>
        /// Values 1002 and 1003, with no 1001 in this group.
        /// </summary>
        public static int HatchDuplicatePatternSelected_OverwriteButon = 1002;
        public static int HatchDuplicatePatternSelected_SkipButon = 1003;

        public static string ZcModelDocInventorImport = "ZcModelDoc.InventorImport";

        public static string ZcModelDocSketchModeEnteringViewSketch = "ZcModelDoc.SketchMode.EnteringViewSketch";

        public static string DrawingSaveAsZcModelDoc = "DrawingSaveAs.ZcModelDoc";

        public static string PhotoViewerRemoveImage = "PhotoViewer.RemoveImage";

        public static string ZaldeLixApplicationRestart = "ZaldeLix.ApplicationRestart";

        public static string PlotBatchPlotFromPlot = "Plot.BatchPlotFromPlot";
        /// <summary>
        /// Declared in descending order, from 1003 down to 1001.
        /// </summary>
        public static int PlotBatchPlotFromPlot_BatchPlotFromPlot_LearnMoreButon = 1003;
        public static int PlotBatchPlotFromPlot_BatchPlotFromPlot_CancelButon = 1002;
        /// <summary>
        /// Last declared but lowest value.
        /// </summary>
        public static int PlotBatchPlotFromPlot_BatchPlotFromPlot_ContinueButon = 1001;

        public static string DimensionFrozenLayer = "Dimension.FrozenLayer";

        public static string UnitsInsertUSSurveyFeetUnits = "Units.InsertUSSurveyFeetUnits";

        public static string ZaldelixUpdateXRefRelativePathOnSave = "Zaldelix.UpdateXRefRelativePathOnSave";
        /// <summary>
        /// Two ints, 1001 and 1002.
        /// </summary>
        public static int ZaldelixUpdateXRefRelativePathOnSave_UpdateXRefRelativePathButon = 1001;
        public static int ZaldelixUpdateXRefRelativePathOnSave_IgnoreXRefPathUpdateButon = 1002;

        public static string PdfShxTextTextRecognitionFailed = "PdfShxText.TextRecognitionFailed";

        public static string PdfShxTextTextRecognitionSucceeded = "PdfShxText.TextRecognitionSucceeded";

        public static string ShareViewProcessingStarted = "ShareView.ProcessingStarted";

        public static string DWGCompareUncomparableObjects = "DWGCompare.UncomparableObjects";

        public static string ZcBlockGeographicData = "ZcBlock.GeographicData";
        /// <summary>
        /// Names include "Button_" and spaces written as underscores. The values are 1001 and 1002.
        /// </summary>
        public static int ZcBlockGeographicData_Button_using_geographic_dataButon = 1001;
        public static int ZcBlockGeographicData_Button_prompt_for_insertion_pointButon = 1002;

        public static string DWGCompareReCompare = "DWGCompare.ReCompare";

        public static string DWGCompareExport = "DWGCompare.Export";

        public static string CompareExportProcessingStarted = "CompareExport.ProcessingStarted";

        public static string CompareExportProcessingContinueorStop = "CompareExport.ProcessingContinueorStop";

        public static string XrefCompareReload = "XrefCompare.Reload";

        public static string XrefCompareReloadInXCompare = "XrefCompare.ReloadInXCompare";

        public static string ZcWindowsBlockSyncFolderUnavailable = "ZcWindows.BlockSyncFolderUnavailable";

        public static string ZaldeLixUnsavedChanges = "ZaldeLix.UnsavedChanges";

        public static string CountAreaInvalidArea = "CountArea.InvalidArea";

        public static string ObjectNameNoFolderAccess = "ObjectName.NoFolderAccess";

        /// <summary>
        /// This is the id ShowDuplicateNameCopyReplaceTD passes, with its three-entry dictionary.
        /// </summary>
        public static string StandardDuplicateNameCopyOverwrite = "Standard.DuplicateName.CopyOverwrite";

        /// <summary>
        /// This is the id ShowInvalidNameEmptyNameTD passes.
        /// </summary>
        public static string StandardInvalidNameEmptyName = "Standard.InvalidName.EmptyName";

        /// <summary>
        /// This is the id ShowDuplicateNameErrorTD passes.
        /// </summary>
        public static string StandardDuplicateNameError = "Standard.DuplicateName.Error";

        /// <summary>
        /// This is the id ShowInvalidNameTooLongTD passes.
        /// </summary>
        public static string StandardInvalidNameTooLong = "Standard.InvalidName.TooLong";

        /// <summary>
        /// Differs from StandardInvalidNameTooLong only by "Value" in the middle part. It is a
        /// separate id from the one ShowInvalidNameTooLongTD passes.
        /// </summary>
        public static string StandardInvalidNameValueTooLong = "Standard.InvalidNameValue.TooLong";

        /// <summary>
        /// This is the id ShowInvalidNameUnsupportedCharactersTD passes.
        /// </summary>
        public static string StandardInvalidNameUnsupportedCharacters = "Standard.InvalidName.UnsupportedCharacters";

        /// <summary>
        /// The "Value" counterpart of the id above. It is a separate string.
        /// </summary>
        public static string StandardInvalidNameValueUnsupportedCharacters = "Standard.InvalidNameValue.UnsupportedCharacters";

        /// <summary>
        /// This is the id ShowDuplicateNameReplaceCancelTD passes.
        /// </summary>
        public static string StandardDuplicateNameReplaceCancel = "Standard.DuplicateName.ReplaceCancel";

        /// <summary>
        /// This is the id ShowFileConfirmationWithoutNoToAll passes.
        /// </summary>
        public static string StandardFileConfirmationWithoutNoToAll = "Standard.FileConfirmation.WithoutNoToAll";

        /// <summary>
        /// This is the id ShowFileConfirmationWithNoToAll passes.
        /// </summary>
        public static string StandardFileConfirmationWithNoToAll = "Standard.FileConfirmation.WithNoToAll";

        public static string StandardDeleteConfirmation = "Standard.DeleteConfirmation";

        public static string StandardCloseReadOnly = "Standard.CloseReadOnly";

        public static string StandardFileNotFound = "Standard.FileNotFound";

        public static string StandardInValidPropertyName = "Standard.InValidPropertyName";

        /// <summary>
        /// Three dot-separated parts, spelled "UnsupportCharacters" as written.
        /// </summary>
        public static string StandardObjectUnsupportCharacters = "Standard.Object.UnsupportCharacters";

        public static string StandardWriteProtectedFile = "Standard.WriteProtectedFile";

        public static string StandardOffsetObjectIsNotPlanar = "Standard.OffsetObjectIsNotPlanar";

        public static string StandardFileAlreadyExists = "Standard.FileAlreadyExists";
        /// <summary>
        /// Two ints, 1001 and 1002, for the file-exists id.
        /// </summary>
        public static int StandardFileAlreadyExists_ReplaceButon = 1001;
        public static int StandardFileAlreadyExists_RenameButon = 1002;

        public static string StandardFileInUse = "Standard.FileInUse";

        public static string StandardFilePathTooLong = "Standard.FilePathTooLong";

        public static string StandardInvalidPath = "Standard.InvalidPath";

        public static string StandardPathOrFileNameNotSpecified = "Standard.PathOrFileNameNotSpecified";

        public static string StandardObjectTypeCannotBeDeleted = "Standard.ObjectTypeCannotBeDeleted";

        public static string DWGCompareCompletelyIdentical = "DWGCompare.CompletelyIdentical";

        /// <summary>
        /// Last id in the list. It has no ints.
        /// </summary>
        public static string DWGCompareCompletelyDifferent = "DWGCompare.CompletelyDifferent";
        #endregion
        #endregion
    }
}
