namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    /// A recent file shared through a storage provider: where it is, its name, the provider and
    /// when it was last accessed.
    /// </summary>
    public class SharedRecentFileData
    {
        public string Path { get; set; }
        public string FileName { get; set; }
        public string Provider { get; set; }
        public int AccessTime { get; set; }
    }
}
