/*
 * Declares unit-format enums, native-callable delegates for commands and LISP, and interfaces for
 * command metadata, conditions, event-source hookup and script entry points.
 */
using System;
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.Runtime
{
	public enum AngularUnitFormat
	{
		Current = -1,
		Degrees = 0,
		DegreesMinutesSeconds = 1,
		Grads = 2,
		Radians = 3,
		Surveyor = 4
	}

	public enum DistanceUnitFormat
	{
		/// <summary>
		/// Distance formats start at 1, so Current (-1) leaves the value 0 unused.
		/// </summary>
		Current = -1,
		Scientific = 1,
		Decimal = 2,
		Engineering = 3,
		Architectural = 4,
		Fractional = 5
	}

	/// <summary>
	/// Cdecl lets native code call these delegates through function pointers using the C calling
	/// convention.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void CommandInvokeHandler();

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int LispInvokeHandler();

	public delegate void ShowExceptionDialogHandler(System.Exception e);

	public interface ICommandLineCallable
	{
		Type ContextMenuExtensionType { get; }
		CommandFlags Flags { get; }
		string GlobalName { get; }
		string GroupName { get; }
		string HelpFileName { get; }
		string HelpTopic { get; }
		string LocalizedNameId { get; }
	}

	public interface ICondition
	{
		/// <summary>
		/// U1 marshals the result as a one-byte boolean rather than the four-byte default.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool Evaluate();
	}

	internal interface IEventSourceConnection
	{
		void ConnectToEventSource();
		void DisconnectFromEventSource();
	}

	public interface IJavaScriptCallable
	{
		string EntryPoint { get; }
	}

	internal static class TraceSettings
	{
		public static string TraceCategory;
	}
}
