using System;
using System.Text;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Runtime;
using System.Collections;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// 收集面组（选择集）
    /// </summary>
    public abstract partial class SelectionSet : ICollection, IDisposable
    {
        /// <summary>
        /// Concrete sets come from subclasses such as the one FromObjectIds returns.
        /// </summary>
        protected SelectionSet()
        {
        }

        /// <summary>
        /// Gets the ZdsName from selection set
        /// </summary>
        /// <returns></returns>
        internal ZdsName GetZdsNameCopy()
        {
            // The name says copy, but this just returns whatever GetZdsName returns.
            return GetZdsName();
        }

        /// <summary>
        /// Gets the requested Number of selected Objects in the SelectionSet.
        /// </summary>
        public abstract int Count { get; }

        /// <summary>
        /// Gets the requested SelectedObject from the SelectionSet.
        /// </summary>
        public abstract SelectedObject this[int index] { get; }

        ///<summary>
        /// Copies all selections to given array
        ///</summary>
        ///<param name="arr">Array of SelectedObjects to receive the selections</param>
        ///<param name="index">Index in the array where to copy the selections to</param>
        public virtual void CopyTo(SelectedObject[] arr, int index)
        {
            // There is no bounds check; the array needs at least index + Count slots, or the copy
            // throws partway through.
            for (int objectCount = 0; objectCount < Count; objectCount++)
            {
                arr[objectCount + index] = this[objectCount];
            }
        }
        ///<summary>
        /// Copies all selections to given array
        ///</summary>
        ///<param name="arr">Array of SelectedObjects to receive the selections</param>
        ///<param name="index">Index in the array where to copy the selections to</param>
        public virtual void CopyTo(Array arr, int index)
        {
            for (int objectCount = 0; objectCount < Count; objectCount++)
            {

                arr.SetValue(this[objectCount], objectCount + index);
            }
        }
        /// <summary>
        /// Creates a object SelectedSet from ObjectIds
        /// </summary>
        /// <param name="ids">Array of Objects Ids</param>
        /// <returns>UnManaged selection set</returns>
        public static SelectionSet FromObjectIds(ObjectId[] ids)
        {
            // A null array gives a null set rather than an exception, while an empty array gives
            // an empty set.
            if (ids == null)
            {
                return null;
            }
            else
            {
                // Marshalling to a native set is delayed until the set is needed.
                return new SelectionSetDelayMarshalled(ids);
            }
        }

        /// <summary>
        /// Gets string representation for a SelectionSet
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public string ToString(IFormatProvider provider)
        {
            StringBuilder st = new StringBuilder();
            st.Append("(");
            // Entries are joined with no separator between them.
            for (int i = 0; i < this.Count; i++)
            {
                st.Append(this[i].ToString(provider));
            }
            st.Append(")");
            return st.ToString();
        }

        /// <summary>
        /// Gets string representation for a SelectionSet
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return ToString(null);
        }

        public abstract IEnumerator GetEnumerator();
        public abstract ObjectId[] GetObjectIds();

        public virtual bool IsSynchronized
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Returns null, so callers cannot lock on SyncRoot; the set is not synchronised.
        /// </summary>
        public virtual object SyncRoot
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Does nothing by default; subclasses that hold native resources override it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Builds a new native selection set of this set's objects; the caller frees it. The host's
        /// selection-set functions return the prompt status codes, OK on success.
        /// </summary>
        internal virtual unsafe ZdsName GetZdsName()
        {
            ZdsName name = new ZdsName();
            if (Module1.zcedSSAdd((long*)0, (long*)0, (long*)&name) != (int)PromptStatus.OK)
            {
                throw new Runtime.Exception(ErrorStatus.InvalidInput);
            }
            ObjectId[] ids = GetObjectIds();
            if (ids != null)
            {
                foreach (ObjectId id in ids)
                {
                    ZdsName entity = new ZdsName();
                    if (Module1.zcdbGetZdsName((long*)&entity, id) != (int)ErrorStatus.OK ||
                        Module1.zcedSSAdd((long*)&entity, (long*)&name, (long*)&name) != (int)PromptStatus.OK)
                    {
                        Module1.zcedSSFree((long*)&name);
                        throw new Runtime.Exception(ErrorStatus.InvalidInput);
                    }
                }
            }
            return name;
        }

        /// <summary>
        /// Frees a native set that GetZdsNameCopy built for a call, unless it is the set's own
        /// stored name, which stays with the set until it is disposed.
        /// </summary>
        internal static unsafe void FreeZdsName(SelectionSet selectionSet, ZdsName name)
        {
            SelectionSetDelayMarshalled marshalled = selectionSet as SelectionSetDelayMarshalled;
            if (name.name1 == 0 || (marshalled != null && marshalled.Name.Name1 == name.name1))
            {
                return;
            }
            Module1.zcedSSFree((long*)&name);
        }
    }
}
