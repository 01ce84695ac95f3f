namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    /// Kind of an item shown in the block library.
    /// </summary>
    public enum ItemTypeEnum
    {
        kBlock = 0,
        kDrawingAsBlock = 1,
        kDrawing = 2,
        kFolder = 3
    }

    public delegate string getBlockSyncFolderFromServerHandler(int folderType);

    /// <summary>
    /// Both arguments are raw pointers, so the delegate is only usable from unsafe code.
    /// </summary>
    public unsafe delegate void GetTheAnswerDelegate(ZcString* pngFilePath, ZcBlockPreviewInfo* previewTaskInfo);
}
