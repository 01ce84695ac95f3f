/*
 * Declares a member-less public class marked with the Runtime Wrapper attribute.
 */
using System.Windows;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.Runtime;

[Wrapper("")]
public class RangeParser
{
}
