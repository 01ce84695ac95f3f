/*
 * Recognizes sheet-set files by extension, comparing a path's extension with ".dst" ignoring case,
 * so "plan.DST" matches and "plan.dwg" does not.
 */
using System;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.DatabaseServices;
using System.Windows.Controls;


namespace EvnoTec.ZaldeLix.Internal
{
  public static class ZcSmUtils
  {
    public const string SheetSetExtension = ".dst";
    [return: MarshalAs(UnmanagedType.I1)]
    public static bool IsSheetSet(string path) { return SheetSetExtension.Equals(System.IO.Path.GetExtension(path), StringComparison.OrdinalIgnoreCase); }
  }
}
