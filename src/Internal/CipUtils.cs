/*
 * Translates a fixed set of macro names into the key strings paired with them, through one lazily
 * created shared instance. Callers get the object from Instance and pass a name to getMacroString.
 * It tests the name against each known entry in turn and returns the paired string on the first
 * match. Most results carry a W, S or A prefix for the WAYPOINT, STATE or ATTRIBUTE names. Two
 * groups differ: ShowMotion names map to COMMON.ZCAM_SM_ keys, and save to web & mobile names map
 * to dotted WayPoint., State. and Attribute. keys.
 */
using System;

namespace EvnoTec.ZaldeLix.Internal
{
    public class CipUtils
    {
        #region Singleton

        /// <summary>
        /// Stays null until the first call to Instance creates the object; nothing else assigns it,
        /// so the same object is returned from then on.
        /// </summary>
        private static CipUtils m_sInstance;

        /// <summary>
        /// In C#, declaring a static constructor, even an empty one, makes type initialization
        /// happen at the first access to the type rather than at a time the runtime chooses.
        /// </summary>
        static CipUtils()
        {
        }

        /// <summary>
        /// Private, so Instance is the only way code outside the class can get a CipUtils.
        /// </summary>
        private CipUtils()
        {
        }

        /// <summary>
        /// Creates the object on the first call and returns that same object on every later call;
        /// there is no lock around the null check.
        /// </summary>
        public static CipUtils Instance()
        {
            // The null check is what makes creation lazy: nothing is built until something first
            // asks for the instance.
            if (null == m_sInstance)
            {
                m_sInstance = new CipUtils();
            }
            return m_sInstance;
        }

        #endregion

        /// <summary>
        /// Checks the argument against each known name in order and returns at the first match, so
        /// later checks never run for a matched name. Each comparison uses string.CompareTo, which
        /// compares under the current culture; 0 means the strings are equal. A null argument
        /// throws NullReferenceException at the first check, because CompareTo is called on the
        /// argument. For example, "ZCCIP_STATE_QUICKVIEW_CLICKED" fails every check up to the STATE
        /// QuickView CLICKED entry and returns "SQuickViewClicked".
        /// </summary>
        public string getMacroString(string macro)
        {
            // ShowMotion names share the COMMON.ZCAM_SM_ key prefix; the state names end in
            // _STATE, while the waypoint and attribute names do not.
            if (0 == macro.CompareTo("ZCCIP_WAYPOINT_SHOWMOTION_CLICKED"))
            {
                return "COMMON.ZCAM_SM_CLICKED";
            }
            if (0 == macro.CompareTo("ZCCIP_WAYPOINT_SHOWMOTION_TARGET_SHOT"))
            {
                return "COMMON.ZCAM_SM_TARGET_SHOT";
            }
            if (0 == macro.CompareTo("ZCCIP_STATE_SHOWMOTION_CLICKED"))
            {
                return "COMMON.ZCAM_SM_CLICKED_STATE";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_SHOWMOTION_PART"))
            {
                return "COMMON.ZCAM_SM_PART";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_SHOWMOTION_MODE"))
            {
                return "COMMON.ZCAM_SM_MODE";
            }
            if (0 == macro.CompareTo("ZCCIP_STATE_SHOWMOTION_OPENED"))
            {
                return "COMMON.ZCAM_SM_OPENED_STATE";
            }
            if (0 == macro.CompareTo("ZCCIP_WAYPOINT_SHOWMOTION_OPENED"))
            {
                return "COMMON.ZCAM_SM_OPENED";
            }
            // From here most groups build their result from the kind of name: WAYPOINT gives a W
            // prefix, STATE gives S, and ATTRIBUTE gives A, followed by the feature and event in
            // camel case.
            if (0 == macro.CompareTo("ZCCIP_WAYPOINT_QUICKVIEW_DRAWING_OPENED"))
            {
                return "WQuickViewDrawingOpened";
            }
            if (0 == macro.CompareTo("ZCCIP_WAYPOINT_QUICKVIEW_LAYOUT_OPENED"))
            {
                return "WQuickViewLayoutOpened";
            }
            if (0 == macro.CompareTo("ZCCIP_WAYPOINT_QUICKVIEW_CLICKED"))
            {
                return "WQuickViewClicked";
            }
            if (0 == macro.CompareTo("ZCCIP_WAYPOINT_QUICKVIEW_SCROLL"))
            {
                return "WQuickViewScroll";
            }
            // Each QuickView waypoint has a matching state with the same suffix, so
            // WQuickViewClicked and SQuickViewClicked belong to the same event.
            if (0 == macro.CompareTo("ZCCIP_STATE_QUICKVIEW_DRAWING_OPENED"))
            {
                return "SQuickViewDrawingOpened";
            }
            if (0 == macro.CompareTo("ZCCIP_STATE_QUICKVIEW_LAYOUT_OPENED"))
            {
                return "SQuickViewLayoutOpened";
            }
            if (0 == macro.CompareTo("ZCCIP_STATE_QUICKVIEW_CLICKED"))
            {
                return "SQuickViewClicked";
            }
            if (0 == macro.CompareTo("ZCCIP_STATE_QUICKVIEW_SCROLL"))
            {
                return "SQuickViewScroll";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_QUICKVIEW_OPENED_MODE"))
            {
                return "AQuickViewOpenedMode";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_QUICKVIEW_CLICKED"))
            {
                return "AQuickViewClickedItem";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_QUICKVIEW_OPENED_WINDOW_STATE"))
            {
                return "AQuickViewOpenedWindowState";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_QUICKVIEW_SCROLL_MODE"))
            {
                return "AQuickViewScrollMode";
            }

            // The collaboration, mobile push and seamless entries follow the same W/S/A pattern as
            // QuickView.
            if (0 == macro.CompareTo("ZCCIP_WAYPOINT_COLLABORATION_SESSION"))
            {
                return "WCollaborationSession";
            }
            if (0 == macro.CompareTo("ZCCIP_WAYPOINT_FILE_PUSHED_TO_MOBILE"))
            {
                return "WFilePushedToMobile";
            }
            if (0 == macro.CompareTo("ZCCIP_STATE_COLLABORATION_SESSION"))
            {
                return "SCollaborationSession";
            }
            if (0 == macro.CompareTo("ZCCIP_STATE_FILE_PUSHED_TO_MOBILE"))
            {
                return "SFilePushedToMobile";
            }
            // The result here does not repeat the words of the input name, unlike the entries
            // around it.
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_SYNC_USERNAME"))
            {
                return "AUserID";
            }
            if (0 == macro.CompareTo("ZCCIP_WAYPOINT_SEAMLESS_DELIVERY"))
            {
                return "WSeamlessDelivery";
            }
            if (0 == macro.CompareTo("ZCCIP_STATE_SEAMLESS_DELIVERY_TARGETPANEL"))
            {
                return "SSeamlessDeliveryTargetPanel";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_SEAMLESS_DELIVERY_TARGETPANEL_NAME"))
            {
                return "ASeamlessDeliveryTargetPanelName";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_SEAMLESS_DELIVERY_TARGETPANEL_STATE"))
            {
                return "ASeamlessDeliveryTargetPanelState";
            }
            if (0 == macro.CompareTo("ZCCIP_WAYPOINT_SEAMLESS_HIGHLIGHT"))
            {
                return "WSeamlessHighlight";
            }
            if (0 == macro.CompareTo("ZCCIP_STATE_SEAMLESS_HIGHLIGHT"))
            {
                return "SSeamlessHighlight";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_SEAMLESS_HIGHLIGHT_STATE"))
            {
                return "ASeamlessHighlightState";
            }

            //save to web & mobile
            if (0 == macro.CompareTo("ZCCIP_WAYPOINT_SAVETOWEBMOBILE"))
            {
                // The save to web & mobile group uses dotted WayPoint., State. and Attribute. keys
                // instead of one-letter prefixes.
                return "WayPoint.SaveToWebMobile";
            }
            if (0 == macro.CompareTo("ZCCIP_STATE_SAVETOWEBMOBILE"))
            {
                return "State.SaveToWebMobile";
            }
            // The attribute keys in this group have no feature name in them, so a result such as
            // "Attribute.Command" by itself does not tell which feature it came from.
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_SAVETOWEBMOBILE_COMMAND"))
            {
                return "Attribute.Command";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_SAVETOWEBMOBILE_UIACCESSPOINT"))
            {
                return "Attribute.UIAccessPoint";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_SAVETOWEBMOBILE_SHOWINTALLDIALOG"))
            {
                return "Attribute.ShowInstallDialog";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_SAVETOWEBMOBILE_INSTALLBUTTONCLICKED"))
            {
                return "Attribute.InstallButtonClicked";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_SAVETOWEBMOBILE_EULALINKCLICKED"))
            {
                return "Attribute.EULALinkClicked";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_SAVETOWEBMOBILE_LEARNMORELINKCLINKED"))
            {
                return "Attribute.LearnMoreClicked";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_SAVETOWEBMOBILE_INSTALLRESULT"))
            {
                return "Attribute.InstallResult";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_SAVETOWEBMOBILE_INSTALLTIME"))
            {
                return "Attribute.InstallTime";
            }

            //customization
            if (0 == macro.CompareTo("ZCCIP_WAYPOINT_CUSTOMIZATION"))
            {
                // Customization entries return to the W/S/A prefix style, with NewUI carrying one
                // name attribute and one state attribute.
                return "WCustomization";
            }
            if (0 == macro.CompareTo("ZCCIP_STATE_CUSTOMIZATION_NEWUI"))
            {
                return "SCustomizationNewUI";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_CUSTOMIZATION_NEWUI_NAME"))
            {
                return "ACustomizationNewUIName";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_CUSTOMIZATION_NEWUI_STATE"))
            {
                return "ACustomizationNewUIState";
            }
            if (0 == macro.CompareTo("ZCCIP_WAYPOINT_CUI_RESTORE"))
            {
                // The input names say CUI_RESTORE, but all three results name the CUI editor's
                // restore-backup action.
                return "WCUIEditorRestoreBackup";
            }
            if (0 == macro.CompareTo("ZCCIP_STATE_CUI_RESTORE"))
            {
                return "SCUIEditorRestoreBackup";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_CUI_RESTORE"))
            {
                return "ACUIEditorRestoreBackup";
            }

            // awareness notification
            if (0 == macro.CompareTo("ZCCIP_WAYPOINT_AWARENESS_NOTIFICATION_LOAD"))
            {
                // Awareness notification has two waypoints, load and user action, but only the
                // user-action one has a matching state entry.
                return "WAwarenessNotificationLoad";
            }
            if (0 == macro.CompareTo("ZCCIP_WAYPOINT_AWARENESS_NOTIFICATION_USER_ACTION"))
            {
                return "WAwarenessNotificationUserAction";
            }
            if (0 == macro.CompareTo("ZCCIP_STATE_AWARENESS_NOTIFICATION_USER_ACTION"))
            {
                return "SAwarenessNotificationUserAction";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_AWARENESS_LINK"))
            {
                return "AAwarenessLink";
            }

            // customization macro create
            if (0 == macro.CompareTo("ZCCIP_WAYPOINT_CUSTOMIZATION_MACRO_CREATE"))
            {
                // The macro-create entries read menu group name, id and command as attributes.
                return "WCustomizationCreateMacro";
            }
            if (0 == macro.CompareTo("ZCCIP_STATE_CUSTOMIZATION_MACRO_CREATE"))
            {
                return "SCustomizationCreateMacro";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_CUSTOMIZATION_MACRO_CREATE_MENUGROUP_NAME"))
            {
                return "ACustomizationCreateMacroMenuGroupName";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_CUSTOMIZATION_MACRO_CREATE_ID"))
            {
                return "ACustomizationCreateMacroId";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_CUSTOMIZATION_MACRO_CREATE_COMMAND"))
            {
                return "ACustomizationCreateMacroCommand";
            }

            // customization macro edit
            if (0 == macro.CompareTo("ZCCIP_WAYPOINT_CUSTOMIZATION_MACRO_EDIT"))
            {
                // The macro-edit entries have the same attributes as macro create, plus one for an
                // Insights macro id.
                return "WCustomizationEditMacro";
            }
            if (0 == macro.CompareTo("ZCCIP_STATE_CUSTOMIZATION_MACRO_EDIT"))
            {
                return "SCustomizationEditMacro";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_CUSTOMIZATION_MACRO_EDIT_MENUGROUP_NAME"))
            {
                return "ACustomizationEditMacroMenuGroupName";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_CUSTOMIZATION_MACRO_EDIT_ID"))
            {
                return "ACustomizationEditMacroId";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_CUSTOMIZATION_MACRO_EDIT_COMMAND"))
            {
                return "ACustomizationEditMacroCommand";
            }
            if (0 == macro.CompareTo("ZCCIP_ATTRIBUTE_CUSTOMIZATION_MACRO_EDIT_INSIGHTS_MACRO_ID"))
            {
                return "ACustomizationEditMacroInsightsMacroId";
            }

            // Any name not matched above, including the empty string, returns the empty string, so
            // callers can only tell an unknown name from a known one by checking for an empty
            // result.
            return "";
        }
    }
}
