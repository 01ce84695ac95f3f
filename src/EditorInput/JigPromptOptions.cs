/*
 * Base for jig prompt options. It holds the cursor type and user input controls that JigPrompts
 * hands to the native jig before acquiring. It also turns the drag status that comes back into the
 * status and value of a PromptResult.
 */
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Geometry;
using Cadgem = Zcad;
using EvnoTec.ZaldeLix.ApplicationServices;

namespace EvnoTec.ZaldeLix.EditorInput
{
    public abstract class JigPromptOptions : PromptOptions
    {
        #region private member variables
        /// <summary>
        /// Crosshair unless a caller sets Cursor; JigPrompts passes it to the native jig as an int.
        /// </summary>
        private CursorType mCursType;
        private UserInputControls mUserInputCtrl;
        #endregion

        #region signatures
        protected internal JigPromptOptions(string messageAndKeywords,
            string globalKeywords)
            : base(messageAndKeywords, globalKeywords)
        {
            mCursType = CursorType.Crosshair;
            // 0 sets no input control flags.
            mUserInputCtrl = 0;
        }

        protected internal JigPromptOptions(string message)
            : base(message)
        {
            mCursType = CursorType.Crosshair;
            mUserInputCtrl = 0;
        }

        protected internal JigPromptOptions()
            : base("")
        {
            mCursType = CursorType.Crosshair;
            mUserInputCtrl = 0;
        }
        #endregion

        #region members exposed to internal
        /// <summary>
        /// Statuses above kNormal are keywords. The rest map one to one onto prompt statuses, and
        /// kNull is resolved through the default value or the default keyword.
        /// </summary>
        protected internal void CalculateResult(
            ZcEdJig.DragStatus status, PromptResult result)
        {
            if (status > ZcEdJig.DragStatus.kNormal)
            {
                result.SetStatus(PromptStatus.Keyword);
                // Keyword statuses count from one: a status whose integer value is 3 selects
                // Keywords[2], and that keyword's global name becomes the string result.
                int index = (int)status - 1;
                // Checked only in debug builds; in other builds the indexer receives the index as
                // is.
                System.Diagnostics.Debug.Assert(Keywords.Count > index);
                result.SetStringResult(Keywords[index].GlobalName);
            }
            else
            {
                switch (status)
                {
                    case ZcEdJig.DragStatus.kModeless:
                        result.SetStatus(PromptStatus.Modeless);
                        break;
                    case ZcEdJig.DragStatus.kCancel:
                        result.SetStatus(PromptStatus.Cancel);
                        break;
                    case ZcEdJig.DragStatus.kNull:
                        // On empty input an enabled default value wins over a default keyword;
                        // with neither, the status is None.
                        if (this.UseDefaultValue)
                        {
                            result.SetStatus(PromptStatus.OK);
                            result.SetValue(DefaultValueWorker);
                        }
                        else
                        {
                            if (this.HasDefaultKeyword)
                            {
                                result.SetStatus(PromptStatus.Keyword);
                                result.SetStringResult(Keywords.Default);
                            }
                            else
                                result.SetStatus(PromptStatus.None);
                        }
                        break;
                    case ZcEdJig.DragStatus.kNormal:
                        result.SetStatus(PromptStatus.OK);
                        break;
                    default:
                        // Any other status becomes Other.
                        result.SetStatus(PromptStatus.Other);
                        break;
                }
            }
        }

        /// <summary>
        /// Subclass constructors call this after the base constructor; it restores the same
        /// defaults the constructors set.
        /// </summary>
        protected internal void CommonInit()
        {
            mCursType = CursorType.Crosshair;
            mUserInputCtrl = 0;
        }
        #endregion

        #region public member features
        /// <summary>
        /// To set cursor type
        /// </summary>
        public CursorType Cursor
        {
            get
            {
                return mCursType;
            }

            set
            {
                mCursType = value;
            }
        }

        /// <summary>
        /// To set user input control
        /// </summary>
        public UserInputControls UserInputControls
        {
            get
            {
                return mUserInputCtrl;
            }

            set
            {
                mUserInputCtrl = value;
            }
        }
        #endregion
    }
}
