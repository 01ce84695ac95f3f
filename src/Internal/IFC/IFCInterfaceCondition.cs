/*
 * Hands out the IFC palette set window as an IntPtr handle.
 */
using System;

namespace EvnoTec.ZaldeLix.Internal.IFC
{
    public interface IFCInterfaceCondition
    {
        IntPtr GetIFCPaletteSetWnd();
    }
}
