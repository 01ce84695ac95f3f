/*
 * Enumerates a selection set by position. The index starts at -1, MoveNext advances it and
 * compares it with Count, and Current reads the entry through the set's indexer.
 */
using EvnoTec.ZaldeLix.EditorInput;
using System;
using System.Collections;
class SelectedObjectEnumerator : IEnumerator
{
    SelectionSet mSSet = null;
    int mIndex = -1;
    public SelectedObjectEnumerator(SelectionSet selSet)
    {
        mSSet = selSet;
        mIndex = -1;
    }
    public virtual bool MoveNext()
    {
        mIndex++;
        // Count is read on every call, so the bound follows the set's current size.
        return mIndex < mSSet.Count ? true : false;
    }
    public virtual void Reset()
    {
        mIndex = -1;
    }
    public virtual object Current
    {
        get {
            int index = mIndex;
            // Before the first MoveNext, after Reset, or once MoveNext has returned false, Current
            // throws InvalidOperationException.
            if (index >= 0 && index < mSSet.Count)
            {
                return mSSet[index];
            }
            else
            {
                throw new InvalidOperationException();
            }
        }
    }
}
