/*
 * Declares a public class that has no members.
 */
using System.Windows;
using System.Windows.Controls;
using EvnoTec.ZaldeLix.DatabaseServices;

public class QPRibbonFrameManager
{
}
