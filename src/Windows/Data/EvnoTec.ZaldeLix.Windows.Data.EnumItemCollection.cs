/*
 * Defines a list of type descriptors built from a native observable enum collection pointer, with
 * disposal routed through a virtual Dispose(bool).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using ZcCui;
using ZdWindows.Internal;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.GraphicsInterface;

namespace EvnoTec.ZaldeLix.Windows.Data;

public partial class EnumItemCollection : IList<ICustomTypeDescriptor>, IDisposable, IInvalidateProperty, IDataItemCache
{
	private protected unsafe EnumItemCollection(ZcDiObservableEnumCollection* pEnumCollection)
	{
	}

	private void ReleaseResources() { }

	/// <summary>
	/// Resources are released only when disposing is true, as from the public Dispose; derived
	/// overrides should still call this base method.
	/// </summary>
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			ReleaseResources();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		// Runs after cleanup, so finalization is skipped only once resources are released.
		GC.SuppressFinalize(this);
	}
}
