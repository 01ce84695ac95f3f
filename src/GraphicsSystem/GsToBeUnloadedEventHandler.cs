/*
 * Handler typed with plain EventArgs, so no event data beyond the sender is declared.
 */
using System;

namespace EvnoTec.ZaldeLix.GraphicsSystem
{
    public delegate void GsToBeUnloadedEventHandler(object sender, EventArgs e);
}
