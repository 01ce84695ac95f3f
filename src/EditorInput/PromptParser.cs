using System;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Splits a prompt such as "Pick a point [Undo/eXit]: " into its text and its keywords. The
    /// bracketed part lists the keywords' local names separated by "/"; the global names come from a
    /// separate blank-separated list in the same order, or are the local names when that list is
    /// empty.
    /// </summary>
    internal sealed class PromptParser
    {
        #region private member variables
        private string mPrompt;
        private KeywordCollection mKeywords;
        #endregion

        #region signatures
        internal PromptParser()
        {
            mPrompt = "";
            mKeywords = new KeywordCollection();
        }
        #endregion

        #region members exposed to internal
        /// <summary>
        /// The text outside the brackets, trimmed: "Pick a point:" for the example above, and an
        /// empty string for "[Undo/eXit]".
        /// </summary>
        internal string Prompt
        {
            get { return mPrompt; }
        }

        internal KeywordCollection Keywords
        {
            get { return mKeywords; }
        }

        /// <summary>
        /// Without brackets the whole text is prompt and there are no keywords. A keyword named in
        /// angle brackets after the list, as in "Pick [Undo/eXit] &lt;eXit&gt;: ", becomes the default;
        /// that part is not prompt text. A global list whose length differs from the number of
        /// keywords throws ArgumentException.
        /// </summary>
        internal void Parse(string keywords, string globalKeywords)
        {
            string text = keywords ?? "";
            mKeywords = new KeywordCollection();

            int open = text.IndexOf('[');
            int close = open < 0 ? -1 : text.IndexOf(']', open + 1);
            if (close < 0)
            {
                mPrompt = text.Trim();
                return;
            }

            string after = text.Substring(close + 1);
            string defaultName = null;
            int less = after.IndexOf('<');
            int greater = less < 0 ? -1 : after.IndexOf('>', less + 1);
            if (greater > 0 && after.Substring(0, less).Trim().Length == 0)
            {
                defaultName = after.Substring(less + 1, greater - less - 1).Trim();
                after = after.Substring(greater + 1);
            }
            mPrompt = (text.Substring(0, open) + after).Trim();
            string[] locals = text.Substring(open + 1, close - open - 1).Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < locals.Length; i++)
                locals[i] = locals[i].Trim();
            string[] globals = (globalKeywords ?? "").Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (globals.Length != 0 && globals.Length != locals.Length)
                throw new ArgumentException("globalKeywords");

            for (int i = 0; i < locals.Length; i++)
            {
                string global = globals.Length != 0 ? globals[i] : locals[i];
                mKeywords.Add(global, locals[i], locals[i], true, true);
                if (string.Equals(locals[i], defaultName, StringComparison.OrdinalIgnoreCase))
                    mKeywords.Default = global;
            }
        }
        #endregion
    }
}
