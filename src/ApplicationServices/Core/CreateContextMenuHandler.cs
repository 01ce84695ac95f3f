/*
 * Unsafe delegate that maps a Type to a native ZcEdUIContext pointer, so callers need unsafe code.
 */
using System;
using EvnoTec.ZaldeLix.ApplicationServices.Core;

namespace EvnoTec.ZaldeLix.ApplicationServices.Core
{
    public unsafe delegate ZcEdUIContext* CreateContextMenuHandler(Type type);
}
