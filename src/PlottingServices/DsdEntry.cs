/*
 * Wraps one native sheet entry of a publish job through the RXObject base, exposing its fields as
 * read-only strings copied out of native memory on each read. An entry can be duplicated into a
 * new owned wrapper with Copy, written onto a caller's native entry with CopyToUnmanagedObject, or
 * copy-constructed from a raw pointer into a fresh 16-byte block with CopyFromUnmanagedObject.
 */
using System;
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.PlottingServices
{
	[Runtime.Wrapper("ZcPlDSDEntry")]
	public sealed partial class DsdEntry : Runtime.RXObject
	{
		internal unsafe Internal.PlottingServices.ZcPlDSDEntry* GetImpObj()
		{
			IntPtr unmanagedObject = base.UnmanagedObject;
			return (Internal.PlottingServices.ZcPlDSDEntry*)((void*)unmanagedObject);
		}
		/// <summary>
		/// Adopts an existing pointer; DsdEntryCollectionEnumerator passes autoDelete false for
		/// entries that live inside a collection's array.
		/// </summary>
		internal DsdEntry(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.I1)] bool autoDelete) : base(unmanagedPointer, autoDelete) { }

		/// <summary>
		/// A new, empty entry in a 16-byte native block that this wrapper owns.
		/// </summary>
		public unsafe DsdEntry() : base(new IntPtr((void*)NativeMethods.ConstructDsdEntry((Internal.PlottingServices.ZcPlDSDEntry*)NativeMethods.zcHeapAlloc(0L, 16uL))), true) { }

		public unsafe DsdEntry Copy()
		{
			DsdEntry dsdEntry = new DsdEntry();
			NativeMethods.AssignDsdEntry(dsdEntry.GetImpObj(), this.GetImpObj());
			return dsdEntry;
		}

		public unsafe void CopyToUnmanagedObject(IntPtr unmanagedPointer)
		{
			// Assigns rather than constructs, so the target must already hold a constructed entry,
			// as the block in Copy does.
			NativeMethods.AssignDsdEntry((EvnoTec.ZaldeLix.Internal.PlottingServices.ZcPlDSDEntry*)((void*)unmanagedPointer), this.GetImpObj());
		}

		public unsafe static DsdEntry CopyFromUnmanagedObject(IntPtr unmanagedPointer)
		{
			// Allocated before the try so the catch can free it if copy construction throws.
			void* ptr = NativeMethods.zcHeapAlloc(0L, 16uL);
			EvnoTec.ZaldeLix.Internal.PlottingServices.ZcPlDSDEntry* entry = null;
			try
			{
				if (ptr != null)
				{
					entry = NativeMethods.ConstructDsdEntryCopy((EvnoTec.ZaldeLix.Internal.PlottingServices.ZcPlDSDEntry*)ptr, (EvnoTec.ZaldeLix.Internal.PlottingServices.ZcPlDSDEntry*)((void*)unmanagedPointer));
				}
			}
			catch
			{
				NativeMethods.DeleteAllocation(ptr);
				throw;
			}
			return new DsdEntry(new IntPtr((void*)entry), true);
		}

		public unsafe string DwgName
		{
			get
			{
				return new string(NativeMethods.GetDwgName(this.GetImpObj()));
			}
		}

		public unsafe string Layout
		{
			get
			{
				return new string(NativeMethods.GetLayout(this.GetImpObj()));
			}
		}

		public unsafe string Title
		{
			get
			{
				return new string(NativeMethods.GetTitle(this.GetImpObj()));
			}
		}

		public unsafe string Nps
		{
			get
			{
				return new string(NativeMethods.GetNps(this.GetImpObj()));
			}
		}

		public unsafe string NpsSourceDwg
		{
			get
			{
				return new string(NativeMethods.GetNpsSourceDwg(this.GetImpObj()));
			}
		}

		public unsafe string OriginalSheetPath
		{
			get
			{
				return new string(NativeMethods.GetOriginalSheetPath(this.GetImpObj()));
			}
		}

		public unsafe string TraceSession
		{
			get
			{
				return new string(NativeMethods.GetTraceSession(this.GetImpObj()));
			}
		}
	}
}
