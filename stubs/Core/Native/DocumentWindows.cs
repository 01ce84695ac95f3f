// Stand-ins for the native structs of the document windows: the window (its state is a
// HostDocWindow), its drawing kind, the iterator over the windows of the frame, the window's
// reactor that reports to its managed wrapper, and the runtime object a window's document is.
using System;

public unsafe struct ZcApDocWindow
{
    private IntPtr m_state;
}

public struct ZcApDwgDocWindow { }
public struct ZcApDocWindowIterator { }
public struct DocWindowReactor { }
public struct ZcRxObject { }
