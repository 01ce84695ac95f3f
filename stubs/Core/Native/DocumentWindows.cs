// Stand-ins for the native structs of the document windows: the window, its drawing kind, the
// iterator over the windows of the frame and the window's reactor. The state of a window is a
// HostDocWindow.
using System;

public unsafe struct ZcApDocWindow
{
    private IntPtr m_state;
}

public struct ZcApDwgDocWindow { }
public struct ZcApDocWindowIterator { }
public struct DocWindowReactor { }
public struct ZcRxObject { }
