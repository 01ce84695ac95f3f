/*
 * Holds logging state for block streams: a static instance of the class, a level, a file path, a
 * time-ordered message buffer and two lock fields. Disposal goes through Dispose(), which runs the
 * managed branch and then suppresses finalization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
namespace EvnoTec.ZaldeLix.Internal
{
	public sealed partial class BlockStreamLog : IDisposable
	{
		public enum LogLevel
		{
			kDebug,
			kInform,
			kWarning,
			kError
		}
		private static BlockStreamLog mTheLog;
		private BlockStreamLog.LogLevel mLogLevel;
		private string mLogFilePath;
		/// <summary>
		/// Keyed by timestamp so buffered messages stay in time order; SortedList.Add throws when a
		/// second message has the same DateTime.
		/// </summary>
		private readonly SortedList<DateTime, string> mBufferedMessages = new SortedList<DateTime, string>();
		private ValueType mBufferLock;
		private ValueType mLogEnableStateLock;
		private bool mLogEnableState;
		private void finalizeUnmanaged()
		{
		}
		private void disposeManaged()
		{
		}
		[HandleProcessCorruptedStateExceptions]
		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// A true argument comes from Dispose(); false takes the unmanaged-only branch.
			if (disposing)
			{
				this.disposeManaged();
				return;
			}
			this.finalizeUnmanaged();
		}
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
