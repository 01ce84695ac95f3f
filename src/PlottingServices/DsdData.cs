/*
 * Wraps a native publish-job description held by the RXObject base, reaching it through GetImpObj
 * and forwarding each property to a NativeMethods getter or setter. String properties are
 * read-only and return a fresh managed copy of the native characters on each read. Copies always
 * land in a newly allocated native block: Copy assigns this object's settings onto a
 * default-constructed one, while CopyFromUnmanagedObject copy-constructs from a raw pointer. The
 * sheet list is set and read as a whole DsdEntryCollection.
 */
using System;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.Internal.PlottingServices;

namespace EvnoTec.ZaldeLix.PlottingServices
{
	[Runtime.Wrapper("ZcPlDSDData")]
	public sealed partial class DsdData : Runtime.RXObject
	{
		/// <summary>
		/// Reinterprets the base's IntPtr as the native type with no checks, so every accessor
		/// below depends on the base still holding a live block.
		/// </summary>
		internal unsafe Internal.PlottingServices.ZcPlDSDData* GetImpObj()
		{
			IntPtr unmanagedObject = base.UnmanagedObject;
			return (Internal.PlottingServices.ZcPlDSDData*)((void*)unmanagedObject);
		}
		/// <summary>
		/// Adopts an existing native pointer; autoDelete goes unchanged to the base, and
		/// CopyFromUnmanagedObject sets it to true.
		/// </summary>
		internal DsdData(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.I1)] bool autoDelete) : base(unmanagedPointer, autoDelete) { }

		/// <summary>
		/// A new job description with default settings and no sheets, in a 16-byte native block
		/// that this wrapper owns.
		/// </summary>
		public unsafe DsdData() : base(new IntPtr((void*)NativeMethods.ConstructDsdData((Internal.PlottingServices.ZcPlDSDData*)NativeMethods.zcHeapAlloc(0L, 16uL))), true) { }

		public unsafe DsdData Copy()
		{
			// The default constructor allocates a separate block, and AssignDsdData then
			// overwrites its defaults with this object's settings.
			DsdData dsdData = new DsdData();
			NativeMethods.AssignDsdData(dsdData.GetImpObj(), this.GetImpObj());
			return dsdData;
		}

		public unsafe static DsdData CopyFromUnmanagedObject(IntPtr unmanagedPointer)
		{
			// Allocating outside the try lets the catch free the block if the native copy
			// constructor throws, so a failed copy does not keep it.
			void* ptr = NativeMethods.zcHeapAlloc(0L, 16uL);
			EvnoTec.ZaldeLix.Internal.PlottingServices.ZcPlDSDData* data = null;
			try
			{
				if (ptr != null)
				{
					data = NativeMethods.ConstructDsdDataCopy((EvnoTec.ZaldeLix.Internal.PlottingServices.ZcPlDSDData*)ptr, (EvnoTec.ZaldeLix.Internal.PlottingServices.ZcPlDSDData*)((void*)unmanagedPointer));
				}
			}
			catch
			{
				NativeMethods.DeleteAllocation(ptr);
				// A bare throw rethrows the original exception with its stack after cleanup.
				throw;
			}
			return new DsdData(new IntPtr((void*)data), true);
		}

		public unsafe void SetDsdEntryCollection(DsdEntryCollection entries)
		{
			// Hands the collection's native object to the setter; a null entries throws
			// NullReferenceException before any native call.
			NativeMethods.SetDsdEntries(this.GetImpObj(), entries.GetImpObj());
		}

		public unsafe DsdEntryCollection GetDsdEntryCollection()
		{
			// A new collection that holds its own copies of the sheets.
			DsdEntryCollection entries = new DsdEntryCollection();
			NativeMethods.GetDsdEntries(this.GetImpObj(), entries.GetImpObj());
			return entries;
		}

		public unsafe string ProjectPath
		{
			get
			{
				return new string(NativeMethods.GetProjectPath(this.GetImpObj()));
			}
		}

		public unsafe string DestinationName
		{
			get
			{
				return new string(NativeMethods.GetDestinationName(this.GetImpObj()));
			}
		}

		public unsafe SheetType SheetType
		{
			get
			{
				// Converts by numeric value between the public SheetType and the native
				// ZcPlDSDEntry.SheetType, in both directions, so both enums must keep the same
				// numbers.
				return (SheetType)NativeMethods.GetSheetType(this.GetImpObj());
			}
			set
			{
				NativeMethods.SetSheetType(this.GetImpObj(), (ZcPlDSDEntry.SheetType)value);
			}
		}

		public unsafe string Password
		{
			get
			{
				return new string(NativeMethods.GetPassword(this.GetImpObj()));
			}
		}

		public unsafe int MajorVersion
		{
			get
			{
				// Stored natively as unsigned; the casts reinterpret bits in an unchecked context,
				// so setting -1 stores 4294967295 and reads back as -1.
				return (int)NativeMethods.GetMajorVersion(this.GetImpObj());
			}
			set
			{
				NativeMethods.SetMajorVersion(this.GetImpObj(), (uint)value);
			}
		}

		public unsafe int MinorVersion
		{
			get
			{
				// Same unsigned round trip as MajorVersion.
				return (int)NativeMethods.GetMinorVersion(this.GetImpObj());
			}
			set
			{
				NativeMethods.SetMinorVersion(this.GetImpObj(), (uint)value);
			}
		}

		public unsafe string SheetSetName
		{
			get
			{
				return new string(NativeMethods.GetSheetSetName(this.GetImpObj()));
			}
		}

		public unsafe int NoOfCopies
		{
			get
			{
				return (int)NativeMethods.GetNoOfCopies(this.GetImpObj());
			}
			set
			{
				// A negative count wraps too: -2 is stored as 4294967294 copies.
				NativeMethods.SetNoOfCopies(this.GetImpObj(), (uint)value);
			}
		}

		public unsafe bool IsSheetSet
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool bl;
				// Turns the native result into a plain true or false; the setter below passes the
				// value straight through, and the other flag properties follow the same shape.
				if (!NativeMethods.GetIsSheetSet(this.GetImpObj()))
				{
					bl = false;
				}
				else
				{
					bl = true;
				}
				return bl;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				NativeMethods.SetIsSheetSet(this.GetImpObj(), value);
			}
		}

		public unsafe bool IsHomogeneous
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool bl;
				if (!NativeMethods.GetIsHomogeneous(this.GetImpObj()))
				{
					bl = false;
				}
				else
				{
					bl = true;
				}
				return bl;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				NativeMethods.SetIsHomogeneous(this.GetImpObj(), value);
			}
		}

		public unsafe bool PlotStampOn
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool bl;
				if (!NativeMethods.GetPlotStampOn(this.GetImpObj()))
				{
					bl = false;
				}
				else
				{
					bl = true;
				}
				return bl;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				NativeMethods.SetPlotStampOn(this.GetImpObj(), value);
			}
		}

		public unsafe string SelectionSetName
		{
			get
			{
				return new string(NativeMethods.GetSelectionSetName(this.GetImpObj()));
			}
		}

		public unsafe string CategoryName
		{
			get
			{
				return new string(NativeMethods.GetCategoryName(this.GetImpObj()));
			}
		}

		public unsafe string LogFilePath
		{
			get
			{
				return new string(NativeMethods.GetLogFilePath(this.GetImpObj()));
			}
		}

		public unsafe bool IncludeLayerInfo
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool bl;
				if (!NativeMethods.GetIncludeLayerInfo(this.GetImpObj()))
				{
					bl = false;
				}
				else
				{
					bl = true;
				}
				return bl;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				NativeMethods.SetIncludeLayerInfo(this.GetImpObj(), value);
			}
		}

		public unsafe bool PromptForDwfName
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool bl;
				if (!NativeMethods.GetPromptForDwfName(this.GetImpObj()))
				{
					bl = false;
				}
				else
				{
					bl = true;
				}
				return bl;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				NativeMethods.SetPromptForDwfName(this.GetImpObj(), value);
			}
		}

		public unsafe bool PwdProtectPublishedDwf
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool bl;
				if (!NativeMethods.GetPwdProtectPublishedDwf(this.GetImpObj()))
				{
					bl = false;
				}
				else
				{
					bl = true;
				}
				return bl;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				NativeMethods.SetPwdProtectPublishedDwf(this.GetImpObj(), value);
			}
		}

		public unsafe bool PromptForPassword
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool bl;
				if (!NativeMethods.GetPromptForPassword(this.GetImpObj()))
				{
					bl = false;
				}
				else
				{
					bl = true;
				}
				return bl;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				NativeMethods.SetPromptForPassword(this.GetImpObj(), value);
			}
		}

		public unsafe bool InitializeLayouts
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Unlike the other flag getters, this one returns the native result directly.
				return NativeMethods.GetInitializeLayouts(this.GetImpObj());
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				NativeMethods.SetInitializeLayouts(this.GetImpObj(), value);
			}
		}

		public Dwf3dOptions Dwf3dOptions
		{
			get
			{
				// Builds a new Dwf3dOptions around this object on every read instead of caching
				// one.
				return new Dwf3dOptions(this);
			}
		}
	}
}
