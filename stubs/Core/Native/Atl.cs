// Stand-ins for the ATL/MFC types that the native-side functions in src/Module1*.cs name: used only as
// pointers, opaque.
namespace ATL
{
    internal struct qt { }
}

public struct CObject { }
public struct COleSafeArray { }
