namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Options for the name of a file to be written; flag bit 1 tells the dialog the file may be new.
    /// </summary>
    public sealed class PromptSaveFileOptions : PromptFileOptions
    {
        #region signatures
        public PromptSaveFileOptions(string message)
            : base(message)
        {
            Flags |= 1;
        }
        #endregion
    }
}
