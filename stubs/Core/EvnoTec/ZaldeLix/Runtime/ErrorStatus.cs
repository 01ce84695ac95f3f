// Stand-in for the host's Runtime library: the status codes that native calls return.
namespace EvnoTec.ZaldeLix.Runtime
{
    public enum ErrorStatus
    {
        OK = 0,
        NotImplemented = 1,
        InvalidInput = 3,
        NullObjectId = 5,
        WrongObjectType = 13,
        NotApplicable = 30,
        KeyNotFound = 55,
        UnknownHandle = 59,
        DuplicateKey = 56,
        InvalidExtents = 71,
        NoActiveTransactions = 72,
        FileNotFound = 78,
        FileAccessErr = 80,
        WasErased = 84,
        NotOpenForWrite = 85,
        InvalidEntityData = 94,
        NoDatabase = 96,
        WrongDatabase = 97,
        OnLockedLayer = 110,
        LockViolation = 135,
        UnableToParseFile = 182,
        DataFileNotFound = 190,
        DataLinkDataFileErasedOrCorrupt = 191,
        eNotImplementedYet = 500
    }
}
