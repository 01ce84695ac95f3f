/*
 * Holds the managed options, filters, results and event arguments used by entity-selection prompts
 * and their native callbacks. PromptSelectionOptions writes its boolean flags as colon-prefixed
 * codes in GetModeString, and its internal constructor reads the same codes back out of a native
 * string, so both must use the same letter for each flag. Keyword changes are stored as strings of
 * plus- or minus-prefixed codes, and an options object can hold only one of the two kinds.
 * Selection results map the native status code to a PromptStatus and keep a selection set only on
 * OK. The selection event args hold a native selection-set service pointer and drop it, together
 * with any marshalled sets they hold, when disposed.
 */
using System;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Defines a class providing options for entity selection.
    /// </summary>
    public sealed class PromptSelectionOptions
    {
        /// <summary>
        /// Parses the native mode string by substring search, so codes may appear in any order and
        /// other text is ignored. For example, ":S:L" sets SingleOnly and
        /// RejectObjectsOnLockedLayers and leaves every other flag false. A null message or keyword
        /// pointer leaves that field unset.
        /// </summary>
        internal unsafe PromptSelectionOptions(char* pchr, int flags, char* pchrKeyWord, char* pchrSSet)
        {
            if (pchr != null)
            {
                m_msgAdding = new String(pchr);
            }
            if (pchrKeyWord != null)
            {
                mKeywordCol = new KeywordCollection(pchrKeyWord);
            }
            // A null mode pointer produces an empty string, so no flag is set.
            String str = new String(pchrSSet);
            if (str.IndexOf(":D") >= 0)
            {
                m_allowDuplicate = true;
            }
            if (str.IndexOf(":A") >= 0)
            {
                m_singlePickInSpace = true;
            }
            if (str.IndexOf(":E") >= 0)
            {
                m_everythingInAperture = true;
            }
            if (str.IndexOf(":N") >= 0)
            {
                m_prepareOptionalDetails = true;
            }
            if (str.IndexOf(":S") >= 0)
            {
                m_singleOnly = true;
            }
            if (str.IndexOf(":U") >= 0)
            {
                m_allowSubSelections = true;
            }
            if (str.IndexOf(":V") >= 0)
            {
                m_forceSubSelections = true;
            }
            if (str.IndexOf(":L") >= 0)
            {
                m_rejectObjectsOnLockedLayers = true;
            }
            if (str.IndexOf(":C") >= 0)
            {
                m_rejectObjectInNonCurrentSpace = true;
            }
            if (str.IndexOf(":P") >= 0)
            {
                m_rejectPaperspaceViewport = true;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PromptSelectionOptions()
        {
        }

        /// <summary>
        /// Returns null for null. Otherwise it trims the message with
        /// PromptOptions.TrimTrailingCharacters and appends a colon and a space; for example,
        /// "Select objects" becomes "Select objects: " when nothing is trimmed.
        /// </summary>
        internal static String NormalizeMessage(String strMsg)
        {
            if (null == strMsg)
                return null;

            return (PromptOptions.TrimTrailingCharacters(strMsg) + ": ");
        }

        /// <summary>
        /// The prompt texts for adding and removing. The internal constructor sets only the adding
        /// message.
        /// </summary>
        string m_msgAdding;

        string m_msgRemoval;

        // event delegates
        SelectionTextInputEventHandler m_keywordInputEvent;
        /// <summary>
        /// Each of these events holds at most one handler, which its add accessor enforces.
        /// </summary>
        SelectionTextInputEventHandler m_unknownInputEvent;

        /// <summary>
        /// Replaces any earlier added list with one "+" code for each flag set in kwds; for
        /// example, All | Fence gives "+A+F". It throws InvalidOperationException once
        /// RemoveKeywordsFromFullList has stored a list. It throws ArgumentException when kwds is
        /// below 1 or numerically above the OR of all the named flags.
        /// </summary>
        public void AddKeywordsToMinimalList(AddedKeywords kwds)
        {
            //  cannot invoke if remove keywords are in
            if (null == m_keywordsToRemove)
            {
                // validate values
                if ((int)kwds >= 1 && (int)kwds <= (int)(AddedKeywords.LastAllPrevious | AddedKeywords.PickImplied | AddedKeywords.All | AddedKeywords.WindowCrossingBoxWPolygonCPolygon | AddedKeywords.Multiple | AddedKeywords.CrossingCPolygon | AddedKeywords.Fence | AddedKeywords.Last | AddedKeywords.Previous | AddedKeywords.WindowWPolygon | AddedKeywords.Group))
                {

                    // Each flag is tested on its own, so the codes always come out in this fixed
                    // order however the flags were combined. A bit that has no test below adds no
                    // code.
                    System.Text.StringBuilder strKwds = new System.Text.StringBuilder();

                    if ((AddedKeywords.LastAllPrevious & kwds) != 0)
                        strKwds.Append("+#");
                    if ((AddedKeywords.PickImplied & kwds) != 0)
                        strKwds.Append("+.");
                    if ((AddedKeywords.All & kwds) != 0)
                        strKwds.Append("+A");
                    if ((AddedKeywords.WindowCrossingBoxWPolygonCPolygon & kwds) != 0)
                        strKwds.Append("+B");
                    if ((AddedKeywords.Multiple & kwds) != 0)
                        strKwds.Append("+M");
                    if ((AddedKeywords.CrossingCPolygon & kwds) != 0)
                        strKwds.Append("+C");
                    if ((AddedKeywords.Fence & kwds) != 0)
                        strKwds.Append("+F");
                    if ((AddedKeywords.Last & kwds) != 0)
                        strKwds.Append("+L");
                    if ((AddedKeywords.Previous & kwds) != 0)
                        strKwds.Append("+P");
                    if ((AddedKeywords.WindowWPolygon & kwds) != 0)
                        strKwds.Append("+W");
                    if ((AddedKeywords.Group & kwds) != 0)
                        strKwds.Append("+G");

                    // A non-null value here makes any later RemoveKeywordsFromFullList call throw.
                    m_keywordsToAdd = strKwds.ToString();
                }
                else
                    throw new System.ArgumentException("WKN_SELECTION_KEYWORD");
            }
            else
                throw new System.InvalidOperationException("WKN_CANNOT_USE_WITH_SUBTRACTED_KEYWORDS");

            return;
        }

        /// <summary>
        /// At most one of these is non-null. Each stays null until its method succeeds, and
        /// GetModeString appends both.
        /// </summary>
        string m_keywordsToRemove;
        string m_keywordsToAdd;

        /// <summary>
        /// Replaces the whole keyword collection with the one PromptParser builds. If the parsed
        /// input contains any prompt text, it throws before the assignment, so the previous
        /// keywords stay in place.
        /// </summary>
        public void SetKeywords(string keywords, string globalKeywords)
        {
            PromptParser oParser = new PromptParser();
            oParser.Parse(keywords, globalKeywords);

            if (oParser.Prompt.Length > 0)
            {
                throw new ArgumentException("Cannot set a prompt in PromptSelectionOptions");
            }

            mKeywordCol = oParser.Keywords;
        }


        /// <summary>
        /// Works the same way as AddKeywordsToMinimalList but with "-" codes, and AddRemove adds
        /// "-D"; for example, All | AddRemove gives "-A-D". It throws InvalidOperationException
        /// once an added list exists.
        /// </summary>
        public void RemoveKeywordsFromFullList(SubtractedKeywords kwds)
        {
            // cannot invoke if add keywords are in
            if (null == m_keywordsToAdd)
            {
                // validate values
                if ((int)kwds >= 1 && (int)kwds <= (int)(SubtractedKeywords.LastAllGroupPrevious | SubtractedKeywords.PickImplied | SubtractedKeywords.All | SubtractedKeywords.BoxAuto | SubtractedKeywords.Multiple | SubtractedKeywords.CrossingCPolygon | SubtractedKeywords.Fence | SubtractedKeywords.Last | SubtractedKeywords.Previous | SubtractedKeywords.WindowWPolygon | SubtractedKeywords.Group | SubtractedKeywords.AddRemove))
                {
                    System.Text.StringBuilder strKwds = new System.Text.StringBuilder();

                    if ((SubtractedKeywords.LastAllGroupPrevious & kwds) != 0)
                        strKwds.Append("-#");
                    if ((SubtractedKeywords.PickImplied & kwds) != 0)
                        strKwds.Append("-.");
                    if ((SubtractedKeywords.All & kwds) != 0)
                        strKwds.Append("-A");
                    if ((SubtractedKeywords.BoxAuto & kwds) != 0)
                        strKwds.Append("-B");
                    if ((SubtractedKeywords.Multiple & kwds) != 0)
                        strKwds.Append("-M");
                    if ((SubtractedKeywords.CrossingCPolygon & kwds) != 0)
                        strKwds.Append("-C");
                    if ((SubtractedKeywords.Fence & kwds) != 0)
                        strKwds.Append("-F");
                    if ((SubtractedKeywords.Last & kwds) != 0)
                        strKwds.Append("-L");
                    if ((SubtractedKeywords.Previous & kwds) != 0)
                        strKwds.Append("-P");
                    if ((SubtractedKeywords.WindowWPolygon & kwds) != 0)
                        strKwds.Append("-W");
                    if ((SubtractedKeywords.Group & kwds) != 0)
                        strKwds.Append("-G");
                    if ((SubtractedKeywords.AddRemove & kwds) != 0)
                        strKwds.Append("-D");

                    m_keywordsToRemove = strKwds.ToString();
                }
                else
                    throw new System.ArgumentException("WKN_SELECTION_KEYWORD");
            }
            else
                throw new System.InvalidOperationException("WKN_CANNOT_USE_WITH_ADDED_KEYWORDS");
            return;
        }

        /// <summary>
        /// Event to fire when a known keyword is entered when selecting entities.
        /// </summary>
        public event SelectionTextInputEventHandler KeywordInput
        {
            add
            {
                // A second subscription throws while a handler is attached; removing the current
                // handler first allows a new one. Removing a handler that is not attached leaves
                // the field unchanged.
                if (null != m_keywordInputEvent)
                {
                    throw new System.InvalidOperationException("WKN_EVENT_ALREADY_DEFINED");
                }
                m_keywordInputEvent += value;
            }
            remove
            {
                m_keywordInputEvent -= value;
            }
        }

        /// <summary>
        /// Event to fire when an unknown input is entered when selecting entities.
        /// </summary>
        public event SelectionTextInputEventHandler UnknownInput
        {
            add
            {
                // Applies the same single-handler rule as KeywordInput.
                if (null != m_unknownInputEvent)
                {
                    throw new System.InvalidOperationException("WKN_EVENT_ALREADY_DEFINED");
                }
                m_unknownInputEvent += value;
            }
            remove
            {
                m_unknownInputEvent -= value;
            }
        }

        // options
        bool m_singlePickInSpace;
        /// <summary>
        /// Each flag matches one mode code, both in GetModeString and in the internal constructor.
        /// </summary>
        bool m_allowDuplicate;
        bool m_everythingInAperture;
        bool m_prepareOptionalDetails;
        bool m_singleOnly;
        bool m_allowSubSelections;
        bool m_forceSubSelections;
        bool m_rejectObjectsOnLockedLayers;
        bool m_rejectObjectInNonCurrentSpace;
        bool m_rejectPaperspaceViewport;

        /// <summary>
        /// These properties are plain stores, and no combination of them is checked here; for
        /// example, SingleOnly and SinglePickInSpace may both be true.
        /// </summary>
        public bool AllowDuplicates
        {
            get { return m_allowDuplicate; }
            set { m_allowDuplicate = value; }
        }

        public bool AllowSubSelections
        {
            get { return m_allowSubSelections; }
            set { m_allowSubSelections = value; }
        }

        public bool ForceSubSelections
        {
            get { return m_forceSubSelections; }
            set { m_forceSubSelections = value; }
        }

        /// <summary>
        /// The message is stored exactly as given; NormalizeMessage is not applied here.
        /// </summary>
        public string MessageForAdding
        {
            get { return m_msgAdding; }
            set { m_msgAdding = value; }
        }

        public string MessageForRemoval
        {
            get { return m_msgRemoval; }
            set { m_msgRemoval = value; }
        }

        public bool PrepareOptionalDetails
        {
            get { return m_prepareOptionalDetails; }
            set { m_prepareOptionalDetails = value; }
        }

        public bool RejectObjectsFromNonCurrentSpace
        {
            get { return m_rejectObjectInNonCurrentSpace; }
            set { m_rejectObjectInNonCurrentSpace = value; }
        }

        public bool RejectObjectsOnLockedLayers
        {
            get { return m_rejectObjectsOnLockedLayers; }
            set { m_rejectObjectsOnLockedLayers = value; }
        }

        public bool RejectPaperspaceViewport
        {
            get { return m_rejectPaperspaceViewport; }
            set { m_rejectPaperspaceViewport = value; }
        }

        public bool SelectEverythingInAperture
        {
            get { return m_everythingInAperture; }
            set { m_everythingInAperture = value; }
        }

        public bool SingleOnly
        {
            get { return m_singleOnly; }
            set { m_singleOnly = value; }
        }

        public bool SinglePickInSpace
        {
            get { return m_singlePickInSpace; }
            set { m_singlePickInSpace = value; }
        }

        // keywords attached to this selection options
        private KeywordCollection mKeywordCol;

        public KeywordCollection Keywords
        {
            get
            {
                // An empty collection is created on the first read when neither the native
                // constructor nor SetKeywords supplied one, so this getter never returns null.
                if (mKeywordCol == null)
                {
                    mKeywordCol = new KeywordCollection();
                }

                return mKeywordCol;
            }
        }

        /// <summary>
        /// The mode codes the native constructor reads, followed by the keyword changes of
        /// AddKeywordsToMinimalList or RemoveKeywordsFromFullList ("+A+F" or "-A-D").
        /// </summary>
        internal string GetModeString()
        {
            System.Text.StringBuilder str = new System.Text.StringBuilder();
            // Codes are written in the same order the constructor checks them. For example,
            // AllowDuplicates and SingleOnly with All added give ":D:S+A".
            if (m_allowDuplicate)
                str.Append(":D");
            if (m_singlePickInSpace)
                str.Append(":A");
            if (m_everythingInAperture)
                str.Append(":E");
            if (m_prepareOptionalDetails)
                str.Append(":N");
            if (m_singleOnly)
                str.Append(":S");
            if (m_allowSubSelections)
                str.Append(":U");
            if (m_forceSubSelections)
                str.Append(":V");
            if (m_rejectObjectsOnLockedLayers)
                str.Append(":L");
            if (m_rejectObjectInNonCurrentSpace)
                str.Append(":C");
            if (m_rejectPaperspaceViewport)
                str.Append(":P");
            // Appending a null string adds nothing, so a keyword list that was never set leaves no
            // trace in the result.
            str.Append(m_keywordsToAdd).Append(m_keywordsToRemove);
            return str.ToString();
        }

        /// <summary>
        /// The native selection calls these when the user types one of the keywords, or text that
        /// is neither a keyword nor a selection; null when no handler is subscribed, so that the
        /// host treats such input as invalid.
        /// </summary>
        internal SelectionTextInputEventHandler GetKeywordInputRaiser()
        {
            return null == m_keywordInputEvent ? null : new SelectionTextInputEventHandler(RaiseKeywordInput);
        }

        internal SelectionTextInputEventHandler GetUnknownInputRaiser()
        {
            return null == m_unknownInputEvent ? null : new SelectionTextInputEventHandler(RaiseUnknownInput);
        }

        private void RaiseKeywordInput(object sender, SelectionTextInputEventArgs e)
        {
            // The field is copied into a local so the null check and the call use the same
            // delegate. This options object is passed as sender in place of the native sender.
            SelectionTextInputEventHandler handler = m_keywordInputEvent;
            if (null != handler)
                handler(this, e);
        }

        private void RaiseUnknownInput(object sender, SelectionTextInputEventArgs e)
        {
            // Same pattern as RaiseKeywordInput, for unknown input.
            SelectionTextInputEventHandler handler = m_unknownInputEvent;
            if (null != handler)
                handler(this, e);
        }
    }

    /// <summary>
    /// Defines a class providing a filter list of DXF objects.
    /// </summary>
    public sealed class SelectionFilter
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SelectionFilter(TypedValue[] value)
        {
            // Keeps the caller's array itself, so later changes to its elements show up through
            // GetFilter.
            mTypedVal = value;
        }

        internal unsafe SelectionFilter(resbuf* resBuf)
        {
            // A null result buffer gives a null filter array, not an empty one.
            TypedValue[] mTypeVal = null;
            if (resBuf != null)
            {
                IntPtr pResBuf = new IntPtr(resBuf);
                mTypeVal = ResultBuffer.Create(pResBuf, false).AsArray();
            }
            this.mTypedVal = mTypeVal;
        }

        public TypedValue[] GetFilter()
        {
            // Returns the stored array itself, which is null when the filter was built from a null
            // buffer.
            return mTypedVal;
        }

        // filter to be passed to jig/selection
        TypedValue[] mTypedVal;
    }

    public sealed class PromptSelectionOptionsEventArgs : EventArgs
    {
        /// <summary>
        /// The native points and result buffer are converted once here, and the getters return
        /// these stored values.
        /// </summary>
        unsafe internal PromptSelectionOptionsEventArgs(PromptSelectionOptions selOptions, Point_3d *pts, resbuf *resbuffer)
        {
            this.mSelOptions = selOptions;
            this.mPts = Module1.ToPoint3dArray(pts);
            this.mSelFltr = new SelectionFilter(resbuffer);
        }

        // methods to return the variable values
        //
        public Point3d[] GetPoints()
        {
            return mPts;
        }

        // Members variables....
        //
        private SelectionFilter mSelFltr;
        private PromptSelectionOptions mSelOptions;
        Point3d[] mPts;

        /// <summary>
        /// Getter fot the selection filter.
        /// </summary>
        public SelectionFilter Filter
        {
            get { return mSelFltr; }
        }


        /// <summary>
        /// Getter fot the selection options.
        /// </summary>
        public PromptSelectionOptions Options
        {
            get { return mSelOptions; }
        }
    }

    public sealed class PromptSelectionResult
    {
        public override string ToString()
        {
            // Formats as "(status,set)". For example, a cancelled prompt gives "(Cancel,)",
            // because a null set formats as empty text.
            return this.ToString(null);
        }

        public string ToString(IFormatProvider provider)
        {
            return String.Format(provider, "({0},{1})", mPromptStatus, mSSet);
        }

        internal unsafe PromptSelectionResult(int result, Cd_ObjectId *objectIds)
        {
            // A selection set is created only on OK; for any other status, Value stays null.
            CommonInit(result);
            if (result == (int)PromptStatus.OK)
            {
                mSSet = new SelectionSetDelayMarshalled(objectIds);
            }
        }

        /// <summary>
        /// The set keeps the host's selection set of that name, from which it marshals how each
        /// object was selected.
        /// </summary>
        internal unsafe PromptSelectionResult(int result, Cd_ObjectId *objectIds, ZdsName name)
        {
            // Same as the other constructor, but the set also keeps the name it is given.
            CommonInit(result);
            if (result == (int)PromptStatus.OK)
            {
                mSSet = new SelectionSetDelayMarshalled(objectIds, name);
            }
        }

        /// <summary>
        /// Error is assigned first. Cancel, None, Modeless and OK keep their own value, and any
        /// other code falls through the switch and stays Error; for example, an unlisted native
        /// code reads back as PromptStatus.Error.
        /// </summary>
        private void CommonInit(int result)
        {
            this.mPromptStatus = PromptStatus.Error;
            if (result != (int)PromptStatus.Cancel)
            {
                switch ((PromptStatus)result)
                {
                    case PromptStatus.None:
                        this.mPromptStatus = PromptStatus.None;
                        break;
                    case PromptStatus.Modeless:
                        this.mPromptStatus = PromptStatus.Modeless;
                        break;
                    case PromptStatus.OK:
                        this.mPromptStatus = PromptStatus.OK;
                        break;
                }
            }
            else
            {
                this.mPromptStatus = PromptStatus.Cancel;
            }
        }

        private PromptStatus mPromptStatus;

        /// <summary>
        /// Null unless the status is OK.
        /// </summary>
        private SelectionSet mSSet;

        public PromptStatus Status
        {
            get { return mPromptStatus; }
        }

        public SelectionSet Value
        {
            get { return mSSet; }
        }
    }

    public sealed class PromptSelectionResultEventArgs : EventArgs
    {
        internal PromptSelectionResultEventArgs(PromptSelectionResult selResult)
        {
            mSelResult = selResult;
        }

        private PromptSelectionResult mSelResult;

        public PromptSelectionResult Result
        {
            get { return mSelResult; }
        }
    }

    /// <summary>
    /// Event args for objects being added to a selection. Add and Remove change the pending
    /// addition through the native service until the args are disposed.
    /// </summary>
    public sealed class SelectionAddedEventArgs : EventArgs, IDisposable
    {
        internal unsafe SelectionAddedEventArgs(
            int ssetFlags,
            ZcEdSelectionSetService* ssetService, 
            Cd_ObjectId *objIds,
            Cd_ObjectId *subSSet)
        {
            // subSSet becomes AddedObjects and objIds becomes Selection. Both share the service
            // pointer that Add and Remove use.
            mSSetEvent = new SelectionSetEventContextMarshalled(subSSet, ssetService, true);
            mSelFlags = (SelectionFlags)ssetFlags;
            mSSetEventCtxt = new SelectionSetEventContextMarshalled(objIds, ssetService, false);
            mSSetService = ssetService;
        }

        /// <summary>
        /// Disposes both marshalled sets and drops the service pointer, after which Add and Remove
        /// throw InvalidOperationException.
        /// </summary>
        private unsafe void ReleaseResources()
        {
            IDisposable disposable = mSSetEvent;
            if (disposable != null)
            {
                disposable.Dispose();
            }
            IDisposable disposable2 = mSSetEventCtxt;
            if (disposable2 != null)
            {
                disposable2.Dispose();
            }
            mSSetService = null;
        }

        public SelectionSet AddedObjects
        {
            get { return this.mSSetEvent; }
        }

        public SelectionFlags Flags
        {
            get { return mSelFlags; }
        }

        public SelectionSet Selection
        {
            get { return this.mSSetEventCtxt; }
        }

        /// <summary>
        /// Adds the object to those being added, as selected by name; an object on a locked layer
        /// or outside the current space is refused.
        /// </summary>
        public unsafe void Add(SelectedObject value)
        {
            if (mSSetService == null)
            {
                throw new System.InvalidOperationException();
            }
            ZdsName name = new ZdsName();
            // Looks up the name for the object's id first. Each native status goes through
            // Interop.Check before the next step runs.
            Runtime.Interop.Check(Module1.zcdbGetZdsName((long*)&name, value.ObjectId));
            Runtime.Interop.Check(mSSetService->add((long*)&name, true, true));
        }

        /// <summary>
        /// Takes the object at the index of AddedObjects out of those being added.
        /// </summary>
        public unsafe void Remove(int index)
        {
            if (mSSetService == null)
            {
                throw new System.InvalidOperationException();
            }
            // The index is passed straight to the native service; no range check is made here.
            Runtime.Interop.Check(mSSetService->remove(index));
        }

        // Member variables...
        private SelectionSetEventContextMarshalled mSSetEvent;
        private SelectionFlags mSelFlags;
        private SelectionSetEventContextMarshalled mSSetEventCtxt;
        unsafe private ZcEdSelectionSetService* mSSetService;

        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Resources are released only when disposing is true; a call with false does nothing.
            if (disposing)
            {
                ReleaseResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Event args for the end of a selection prompt. They expose the flags and the selection until
    /// disposed.
    /// </summary>
    public sealed class PromptForSelectionEndingEventArgs : EventArgs, IDisposable
    {
        internal unsafe PromptForSelectionEndingEventArgs(
            Zcad.PromptStatus promptStatus,
            int flags,
            ZcEdSelectionSetService* ssetService, 
            Cd_ObjectId *objIds)
        {
            // objIds is wrapped as the Selection set. The service pointer is kept only until
            // disposal.
            mSelFlags = (SelectionFlags)flags;
            mSSetEvent = new SelectionSetEventContextMarshalled(objIds, ssetService, false);
            mpSSetService = ssetService;
        }

        private unsafe void ReleaseResources()
        {
            // Disposes the Selection set and drops the service pointer.
            IDisposable disposable = mSSetEvent;
            if (disposable != null)
            {
                disposable.Dispose();
            }
            mpSSetService = null;

        }

        public SelectionFlags Flags
        {
            get { return mSelFlags; }
        }

        public SelectionSet Selection
        {
            get { return this.mSSetEvent; }
        }

        // Member variables..
        SelectionFlags mSelFlags;
        unsafe ZcEdSelectionSetService* mpSSetService;
        SelectionSetEventContextMarshalled mSSetEvent;

        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Event args for the end of an entity prompt. They hold the entity result as given and keep
    /// the service pointer only until Dispose.
    /// </summary>
    public sealed class PromptForEntityEndingEventArgs : EventArgs, IDisposable
    {
        internal unsafe PromptForEntityEndingEventArgs(
            PromptEntityResult entRet, 
            ZcEdSelectionSetService* ssetService)
        {
            mEntRet = entRet;
            mpSSetService = ssetService;
        }

        private unsafe void ReleaseResources()
        {
            mpSSetService = null;

        }

        public PromptEntityResult Result
        {
            get { return mEntRet; }
        }

        // Member variables..
        unsafe ZcEdSelectionSetService* mpSSetService;
        PromptEntityResult mEntRet;

        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // As in the other selection event args, only the disposing path releases anything.
            if (disposing)
            {
                ReleaseResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }
    }
}
