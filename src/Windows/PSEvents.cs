/*
 * Event-argument classes for palette set events. Each stores the values passed to its constructor
 * and exposes them through read-only properties, and two carry no data at all. None checks or
 * copies its inputs, so lists and palettes are shared by reference with the code that creates the
 * arguments.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Windows
{
	public sealed class PaletteSetStateEventArgs : EventArgs
	{
		private StateEventIndex m_SEIstate;

		public StateEventIndex NewState
		{
			get
			{
				return m_SEIstate;
			}
		}

		public PaletteSetStateEventArgs(StateEventIndex state)
		{
			m_SEIstate = state;
		}
	}

	public sealed class PalettePersistEventArgs : EventArgs
	{
		private IConfigurationSection m_configSection;

		public IConfigurationSection ConfigurationSection
		{
			get
			{
				return m_configSection;
			}
		}

		public PalettePersistEventArgs(IConfigurationSection configurationSection)
		{
			m_configSection = configurationSection;
		}
	}

	public sealed class PaletteSetSizeEventArgs : EventArgs
	{
		private double m_DDeviceIndependentHeight;

		private double m_DDeviceIndependentWidth;

		/// <summary>
		/// The integer Height and Width sit apart from the double device-independent sizes, and
		/// nothing here converts one pair into the other.
		/// </summary>
		private int m_InHeight;

		private int m_InWidth;

		public double DeviceIndependentHeight
		{
			get
			{
				return m_DDeviceIndependentHeight;
			}
		}

		public double DeviceIndependentWidth
		{
			get
			{
				return m_DDeviceIndependentWidth;
			}
		}

		public int Height
		{
			get
			{
				return m_InHeight;
			}
		}

		public int Width
		{
			get
			{
				return m_InWidth;
			}
		}

		/// <summary>
		/// Width comes before height in both pairs: cx and dx are widths, cy and dy are heights. So
		/// (800, 600, 640.0, 480.0) gives Width 800, Height 600, DeviceIndependentWidth 640.0 and
		/// DeviceIndependentHeight 480.0.
		/// </summary>
		public PaletteSetSizeEventArgs(int cx, int cy, double dx, double dy)
		{
			m_DDeviceIndependentHeight = dy;
			m_DDeviceIndependentWidth = dx;
			m_InHeight = cy;
			m_InWidth = cx;
		}
	}

	public sealed class PaletteActivatedEventArgs : EventArgs
	{
		private Palette m_Pactivated;

		private Palette m_Pdeactivated;

		public Palette Activated
		{
			get
			{
				return m_Pactivated;
			}
		}

		public Palette Deactivated
		{
			get
			{
				return m_Pdeactivated;
			}
		}

		/// <summary>
		/// Both palettes are stored as given, with no null check.
		/// </summary>
		public PaletteActivatedEventArgs(Palette activated, Palette deactivated)
		{
			m_Pactivated = activated;
			m_Pdeactivated = deactivated;
		}
	}

	public sealed class PaletteAddContextMenuEventArgs : EventArgs
	{
		private System.Collections.Generic.List<MenuItem> m_Lmenuitems;

		private int m_InHitFlag;

		private int m_InRightClkTab;

		private System.Collections.Generic.List<int> m_LremoveMenuItems;

		public System.Collections.Generic.List<MenuItem> MenuItems
		{
			get
			{
				return m_Lmenuitems;
			}
		}

		public System.Collections.Generic.List<int> RemoveMenuItems
		{
			get
			{
				return m_LremoveMenuItems;
			}
		}

		public int HitFlag
		{
			get
			{
				return m_InHitFlag;
			}
		}

		public int RightClickTab
		{
			get
			{
				return m_InRightClkTab;
			}
		}

		/// <summary>
		/// The lists are kept by reference, so any items a handler adds to MenuItems or
		/// RemoveMenuItems land in the very lists passed in here. HitFlag and RightClickTab are
		/// stored unchanged.
		/// </summary>
		public PaletteAddContextMenuEventArgs(System.Collections.Generic.List<MenuItem> menuitems, System.Collections.Generic.List<int> removeMenuItems, int nHitFlag, int nRightClkTab)
		{
			m_Lmenuitems = menuitems;
			m_InHitFlag = nHitFlag;
			m_InRightClkTab = nRightClkTab;
			m_LremoveMenuItems = removeMenuItems;
		}
	}

	/// <summary>
	/// Carries no data; raising the event is the whole signal.
	/// </summary>
	public sealed class PaletteSetHelpEventArgs : EventArgs
	{
		public PaletteSetHelpEventArgs()
		{
		}
	}

	public sealed class PaletteSetMoveEventArgs : EventArgs
	{
		private int _ImnX;

		private int _ImnY;

		public int X
		{
			get
			{
				return _ImnX;
			}
		}

		/// <summary>
		/// Returns the second constructor argument. The property is named y in lowercase, unlike X,
		/// and callers must use that spelling.
		/// </summary>
		public int y
		{
			get
			{
				return _ImnY;
			}
		}

		public PaletteSetMoveEventArgs(int x, int y)
		{
			_ImnX = x;
			_ImnY = y;
		}
	}

	public sealed class PaletteShowDockBarEventArgs : EventArgs
	{
		private bool m_BShowDockBar;

		public bool ShowDockBar
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_BShowDockBar;
			}
		}

		/// <summary>
		/// The U1 attribute marshals the flag as a single byte when this constructor is called
		/// through interop.
		/// </summary>
		public PaletteShowDockBarEventArgs([MarshalAs(UnmanagedType.U1)] bool bShowDockBar)
		{
			m_BShowDockBar = bShowDockBar;
		}
	}

	public sealed class PaletteSetFocusedEventArgs : EventArgs
	{
		public PaletteSetFocusedEventArgs()
		{
		}
	}

	public sealed class PaletteEnterSizeMoveEventArgs : EventArgs
	{
		private bool mbEnterSizeMove;

		public bool EnterSizeMove
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return mbEnterSizeMove;
			}
		}

		/// <summary>
		/// As with the dock bar flag, the value is marshalled as one byte and stored unchanged.
		/// </summary>
		public PaletteEnterSizeMoveEventArgs([MarshalAs(UnmanagedType.U1)] bool bEnterSizeMove)
		{
			mbEnterSizeMove = bEnterSizeMove;
		}
	}
}
