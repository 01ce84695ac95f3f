/*
 * Declares the event delegate for ribbon controls, which passes RibbonControlEventArgs.
 */
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Geometry;
using System.Windows;
using System.Windows.Controls;



namespace EvnoTec.ZaldeLix.Windows.Data
{
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs args);
}
