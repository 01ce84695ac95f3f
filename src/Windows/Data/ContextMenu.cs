/*
 * Declares two event delegates: one for disposal notices, which carries plain EventArgs, and one
 * for extended-property events, which carries ExtendedPropertyEventArgs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Windows.Data;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.ApplicationServices;

namespace EvnoTec.ZaldeLix.Windows.Data
{
	public delegate void DisposingEventHandler(object sender, EventArgs e);

    public delegate void ExtendedPropertyEventHandler(object sender, ExtendedPropertyEventArgs e);
}
