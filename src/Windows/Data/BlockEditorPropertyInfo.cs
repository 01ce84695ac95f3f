/*
 * Holds the visibility states of the block open in the block editor and exposes them as a bindable
 * list with a selected entry. The data arrives as a VisibilityStateInfo, either read through
 * Module1 in GetBEditorVisibilityData or pushed by the native side through
 * updateBEditorVisibilityPanel. updateVisibilityCombo then rebuilds the StateInfo collection and
 * raises change notifications. Choosing a state through the VisibilityState setter sends its name
 * back through Module1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Windows;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// A named visibility state as shown in the list; it does not override Equals, so two instances
    /// match only when they are the same object.
    /// </summary>
    public class StateInfo
    {
        string m_name;
        public StateInfo(string value)
        {
            m_name = value;
        }
        public string Name
        {
            get { return m_name; }
        }
    }
    /// <summary>
    /// block editor visibility support
    /// </summary>
    public sealed class VisibilityStateInfo
    {
        bool m_bHasVisibilityParameter;
        /// <summary>
        /// Index of the current state within ListStates.
        /// </summary>
        int m_nCurrentState;
        List<string> m_listStates;

        public bool HasVisibilityParameter
        {
            get
            {
                return m_bHasVisibilityParameter;
            }
            set
            {
                m_bHasVisibilityParameter = value;
            }
        }
        public int CurrentState
        {
            get { return m_nCurrentState;}
            set { m_nCurrentState = value;}
        }
        public List<string> ListStates
        {
            get { return m_listStates;}
            set 
            { 
                // The info keeps a copy of the list it is given, so clearing the old one before
                // replacing it empties no list that another holder still uses.
                if (m_listStates != null)
                    m_listStates.Clear();
                m_listStates = null == value ? null : new List<string>(value);
            }
        }
    };

    /// <summary>
    /// data for block editor visibility support 
    /// </summary>
    public sealed partial class BlockEditorPropertyInfo : PropertyInfoBase
    {
        /// <summary>
        /// Last visibility data read or received; the collection and selection below are built from
        /// it.
        /// </summary>
        private VisibilityStateInfo m_vsInfo;
        private ObservableCollection<StateInfo> m_VisibilityStateList;
        private StateInfo m_VisibilityState;

        /// <summary>
        /// Builds the same list as updateVisibilityCombo but raises no change notifications. With
        /// states A, B, C and CurrentState 1, state B is selected.
        /// </summary>
        public BlockEditorPropertyInfo()
        {
            m_vsInfo = GetBEditorVisibilityData();
            m_VisibilityState = null;

            m_VisibilityStateList = new ObservableCollection<StateInfo>();
            if (m_vsInfo.HasVisibilityParameter && null != m_vsInfo.ListStates && m_vsInfo.ListStates.Count > 0)
            {
                string iter;
                foreach (var i in m_vsInfo.ListStates)
                {
                    iter = i;
                    if (!string.IsNullOrEmpty(iter))
                    {
                        m_VisibilityStateList.Add(new StateInfo(iter));
                    }
                }
                m_VisibilityState = m_VisibilityStateList[m_vsInfo.CurrentState];
            }
            else
            {
                //block visibility
                m_VisibilityStateList.Add(new StateInfo(SupportResourceUtil.GetString("ID_RB4264")));
                m_VisibilityState = m_VisibilityStateList[0];
            }

            
        }
        /// <summary>
        /// get visibility state info from db
        /// </summary>
        public void updateBEditContextTab(int nMode)
        {
            // Any other mode leaves the current data and list untouched.
            if (nMode == 1)
            {
                m_vsInfo = GetBEditorVisibilityData();
                updateVisibilityCombo();
            }
        }

        /// <summary>
        /// The native side reports the visibility states of the block being edited: the
        /// nBufLen state names and the index of the current one.
        /// </summary>
        public unsafe void updateBEditorVisibilityPanel(bool bHasVisibilityParameter, int nCurrentStateIndex, char** pStatesListBuf, uint nBufLen)
        {
            VisibilityStateInfo info = new VisibilityStateInfo();
            List<string> states = new List<string>();
            for (uint i = 0; i < nBufLen; i++)
            {
                states.Add(new string(pStatesListBuf[i]));
            }
            info.HasVisibilityParameter = bHasVisibilityParameter;
            info.ListStates = states;
            info.CurrentState = nCurrentStateIndex;
            m_vsInfo = info;
            updateVisibilityCombo();
        }

        /// <summary>
        /// update UI
        /// </summary>
        public void updateVisibilityCombo()
        {
            // The whole collection is cleared and refilled rather than patched, so bound views
            // receive fresh StateInfo objects on every update.
            if (m_vsInfo.HasVisibilityParameter && null != m_vsInfo.ListStates && m_vsInfo.ListStates.Count > 0)
            {
                m_VisibilityStateList.Clear();
                string iter;
                foreach (var i in m_vsInfo.ListStates)
                {
                    iter = i;
                    if (!string.IsNullOrEmpty(iter))
                    {
                        m_VisibilityStateList.Add(new StateInfo(iter));
                    }
                }
                // setVisibilityState raises the notification for VisibilityState, and the two
                // calls after this branch announce the rebuilt list and the new info.
                setVisibilityState(VisibilityStateList[m_vsInfo.CurrentState]);
            }
            else
            {
                //block visibility
                m_VisibilityStateList.Clear();
                m_VisibilityStateList.Add(new StateInfo(SupportResourceUtil.GetString("ID_RB4264")));
                setVisibilityState(VisibilityStateList[0]);
            }
            OnPropertyChanged("VisibilityStateList");
            OnPropertyChanged("CurrentVisibilityStateInfo");
        }

        public VisibilityStateInfo CurrentVisibilityStateInfo
        {
            get
            {
                VisibilityStateInfo ret = m_vsInfo;
                if( null != ret)
                {
                    return ret;
                }
                return null;
            }
        }

        /// <summary>
        /// Visibility State List
        /// </summary>
        public ObservableCollection<StateInfo> VisibilityStateList
        {
            get
            {
                ObservableCollection<StateInfo> ret = m_VisibilityStateList;
                if (null != ret)
                {
                    return ret;
                }
                return null;
            }
        }

        /// <summary>
        /// current Visibility state
        /// </summary>
        public StateInfo VisibilityState
        {
            get
            {
                // Because matching is by reference, this loop only finds the stored selection
                // again when that object is still in the list. The stored selection is returned
                // either way.
                foreach (var item in m_VisibilityStateList)
                {
                    if (item.Equals(m_VisibilityState))
                    {
                        m_VisibilityState = item;
                        break;
                    }
                }

                return m_VisibilityState;
            }

            set
            {
                // A null value is ignored, so the selection and the block editor stay unchanged.
                if (null != value)
                {
                    foreach (var item in m_VisibilityStateList)
                    {
                        // When the value is not in the list, the previous selection stays in place
                        // and its name is sent below.
                        if (item.Equals(value))
                        {
                            m_VisibilityState = item;
                            break;
                        }
                    }

                    SetCurrentVisibilityState(m_VisibilityState.Name);
                }
            }
        }

        /// <summary>
        /// set current Visibility state
        /// </summary>
        /// <param name="item"></param>
        public void setVisibilityState(StateInfo item)
        {
            // Changes only the local selection and notifies bindings. Unlike the VisibilityState
            // setter, it does not report the state back through Module1.
            m_VisibilityState = item;
            OnPropertyChanged("VisibilityState");
        }
    
        /// <summary>
        /// The visibility parameter of the block open in the block editor: its states and the
        /// current one.
        /// </summary>
        private static VisibilityStateInfo GetBEditorVisibilityData()
        {
            VisibilityStateInfo info = new VisibilityStateInfo();
            int current;
            List<string> states = Module1.zcbeGetVisibilityStates(out current);
            // A null result from Module1 means the block has no visibility parameter. An empty
            // list is stored in its place, so ListStates is not null after this method.
            info.HasVisibilityParameter = states != null;
            info.ListStates = states ?? new List<string>();
            info.CurrentState = current;
            return info;
        }

        /// <summary>
        /// Makes the named state current in the block editor.
        /// </summary>
        private static void SetCurrentVisibilityState(string name)
        {
            // Only the name is passed, so states are identified by name when they are sent back.
            Module1.zcbeSetCurrentVisibilityState(name);
        }
}
}
