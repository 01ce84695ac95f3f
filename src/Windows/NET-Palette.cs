/*
 * Exposes one palette of a palette set by its position in that set, and hosts WPF content inside
 * native palette windows. A Palette stores only the set and an index. Every access looks up the
 * native palette again through paletteAt, so the index must still point to the same palette when
 * it is used. PaletteHwndSource creates a visible child WPF window that keeps all keystrokes for
 * itself.
 */
using System;
using EvnoTec.ZaldeLix.Colors;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.Runtime;
using Microsoft.VisualC.MFC;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows;

namespace EvnoTec.ZaldeLix.Windows
{
	#region Palette class

	[ Wrapper ("CZdUiPalette") ]
	public sealed class Palette
	{
		int m_index;
		PaletteSet m_set;

		unsafe internal Palette (PaletteSet @set, int index)
		{
			this.m_index = index;
			this.m_set = @set;
		}

		/// <summary>
		/// Finds the position of pPal by comparing it with each palette in the set, and throws
		/// ArgumentOutOfRangeException if it is not among them. For example, with three palettes
		/// and pPal at paletteAt(2), m_index becomes 2.
		/// </summary>
		unsafe internal Palette (PaletteSet @set, CZdUiPalette* pPal)
		{
			int count;
			int i;

			this.m_set = @set;

			count = this.m_set.GetImpObj()->paletteNum();

			for (i = 0; i < count; i++)
			{
				if (this.m_set.GetImpObj()->paletteAt(i) == pPal)
				{
					m_index = i;
					return;
				}
			}

			throw new ArgumentOutOfRangeException ("pPal");
		}



		/// <summary>
		/// Reads the CZdUiPalette at m_index and returns it cast to ZcMgPalette.
		/// </summary>
		internal unsafe ZcMgPalette *GetImpObj ()
		{
			return (ZcMgPalette *) m_set.GetImpObj ()->paletteAt (m_index);
		}

		public PaletteSet PaletteSet
		{
			get
			{
				return m_set;
			}
		}

		/// <summary>
		/// The palette's name, which its tab shows.
		/// </summary>
		public unsafe string Name
		{
			get
			{
				return GetImpObj ()->name ();
			}
			set
			{
				GetImpObj ()->setName (value);
			}
		}
	}

	partial class PaletteHwndSource : HwndSource
	{
		private const int WS_CHILD = 0x40000000;
		private const int WS_VISIBLE = 0x10000000;
		private const int WM_GETDLGCODE = 0x0087;
		private const int DLGC_WANTALLKEYS = 0x0004;

		/// <summary>
		/// The source is a visible child of hParent, so the WPF content lives inside the native
		/// palette window.
		/// </summary>
		/// <summary>
		/// A child window of hParent that keeps its keys (see HwndHook).
		/// </summary>
		internal unsafe PaletteHwndSource(HWND__* hParent)
			: base(CreateParams(hParent))
		{
			AddHook(new HwndSourceHook(HwndHook));
		}

		private static unsafe HwndSourceParameters CreateParams(HWND__* hParent)
		{
			HwndSourceParameters sourceParams;
			IntPtr ptr1;

			sourceParams = new HwndSourceParameters();
			ptr1 = new IntPtr(hParent);
			sourceParams.ParentWindow = ptr1;
			sourceParams.WindowStyle = WS_CHILD | WS_VISIBLE;

			return sourceParams;
		}

		unsafe IntPtr HwndHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			IntPtr zero;

			// Answering WM_GETDLGCODE with DLGC_WANTALLKEYS keeps keys such as Tab, Enter and the
			// arrows in the WPF content, so the parent's dialog navigation does not take them.
			// Every other message is left unhandled and returns zero.
			if (msg == WM_GETDLGCODE)
			{
				handled = true;
				zero = new IntPtr(DLGC_WANTALLKEYS);
				return zero;
			}
			else
			{
				return System.IntPtr.Zero;
			}
		}
	}
	#endregion
}
