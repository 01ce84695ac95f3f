/*
 * Declares a static-only holder for view transition settings and a disposable service for
 * registering Navisworks file protocols. The settings methods and protocol registration throw
 * NotImplementedException on every call, and disposal goes through the usual Dispose(bool)
 * pattern.
 */
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;
using System.Runtime.InteropServices;
using System;
using EvnoTec.ZaldeLix.EditorInput;
namespace EvnoTec.ZaldeLix.Internal
{
	public class MgdAcViewTransitions
	{
		/// <summary>
		/// Private, so the type cannot be instantiated; its members are static.
		/// </summary>
		private MgdAcViewTransitions()
		{
		}

		public static void GetSettings(out bool enable2d, out bool enable3d, out bool enableDuringScripts, out uint timeMs, out double fps)
		{
			throw new NotImplementedException();
		}

		public static void SetSettings([MarshalAs(UnmanagedType.U1)] bool enable2d, [MarshalAs(UnmanagedType.U1)] bool enable3d, [MarshalAs(UnmanagedType.U1)] bool enableDuringScripts, uint timeMs, double fps)
		{
			throw new NotImplementedException();
		}
	}

	public class AcNavisworksService : INavisworksService, IDisposable
	{
		private void ReleaseResources()
		{
		}

    public virtual void RegisterFileProtocol(string scheme, INavisworksFileProtocol fileprotocol)
		{
			throw new NotImplementedException();
		}

    public AcNavisworksService()
    {
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            ReleaseResources();
    }

    /// <summary>
    /// Releases through Dispose(true), then stops any finalizer from running for this instance.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
	}
}
