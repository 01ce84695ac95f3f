namespace EvnoTec.ZaldeLix.Publishing
{
    /// <summary>
    /// The outcome of the DWF options dialog shown by Publisher.ShowDwfOptionsDialog.
    /// </summary>
    public struct OptionsDialogResult
    {
    }
}
