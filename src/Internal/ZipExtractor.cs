/*
 * Keeps a zip archive's native handle, an optional password and an array of nested ZipFileInfo
 * records, each holding a checksum, a compressed and an uncompressed size, a path and a last write
 * time.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Runtime.ExceptionServices;

namespace EvnoTec.ZaldeLix.Internal
{
	public sealed class ZipExtractor : IDisposable
	{
		/// <summary>
		/// Untyped native pointer, so its release belongs to the unmanaged step, which runs on both
		/// dispose paths.
		/// </summary>
		private unsafe void* m_pUzFile;
		private string mPassword;

		private ZipFileInfo[] mFiles;

		private void ReleaseUnmanaged()
		{
		}

		private void ReleaseManaged()
		{
		}

		private unsafe void ExtractCurrent(string destination)
		{
		}

		private void Open(string zipFile)
		{
		}

		public ZipExtractor(string zipFile, string password)
		{
		}

		public ZipExtractor(string zipFile)
		{
		}

		public unsafe void Extract(ZipFileInfo file, string destination)
		{
		}

		public void ExtractAll(string destination)
		{
		}

		[HandleProcessCorruptedStateExceptions]
		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Disposing true is the explicit Dispose path, false is the finalizer path; the explicit
			// path releases managed and unmanaged state, the finalizer path only unmanaged state.
			if (disposing)
			{
				// Managed state is released before unmanaged state.
				ReleaseManaged();
				ReleaseUnmanaged();
			}
			else
			{
				ReleaseUnmanaged();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public class ZipFileInfo
		{
			private int mCrc;

			private int mCompressedSize;

			private int mUncompressedSize;

			private string mFilePath;

			private DateTime mLastWriteTime;

			internal ZipFileInfo()
			{
				// Counters start at zero; mFilePath stays null and mLastWriteTime keeps
				// DateTime.MinValue.
				this.mCrc = 0;
				this.mCompressedSize = 0;
				this.mUncompressedSize = 0;
			}
		}
	}
}
