using System;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;
namespace EvnoTec.ZaldeLix.Internal.Calculator
{
	[Wrapper("ZcCalcContext")]
	public partial class CalcContext : DisposableWrapper
	{
		public CalcContext()
		{
		}

		/// <summary>
		/// Deletes the native object this wrapper owns.
		/// </summary>
		protected override unsafe void DeleteUnmanagedObject()
		{
			NativeHeap.Free(UnmanagedObject.ToPointer());
		}
	}
	public partial class CalcEngine : DisposableWrapper
	{
		/// <summary>
		/// Takes a native pointer, and autoDelete states whether this wrapper owns it.
		/// </summary>
		internal CalcEngine(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
		{
		}

		/// <summary>
		/// Deletes the native object this wrapper owns.
		/// </summary>
		protected override unsafe void DeleteUnmanagedObject()
		{
			NativeHeap.Free(UnmanagedObject.ToPointer());
		}
	}
	public sealed partial class CalcGlobalVariableServices : DisposableWrapper
	{
		public CalcGlobalVariableServices()
		{
		}

		/// <summary>
		/// Deletes the native object this wrapper owns.
		/// </summary>
		protected override unsafe void DeleteUnmanagedObject()
		{
			NativeHeap.Free(UnmanagedObject.ToPointer());
		}
	}
	public sealed partial class CalcHostServices : DisposableWrapper
	{
		public CalcHostServices()
		{
		}

		/// <summary>
		/// Deletes the native object this wrapper owns.
		/// </summary>
		protected override unsafe void DeleteUnmanagedObject()
		{
			NativeHeap.Free(UnmanagedObject.ToPointer());
		}
	}
	[Wrapper("ZcCalResult")]
	public partial class CalcResult : DisposableWrapper
	{
		public CalcResult(CalcValueType value) : base(default(IntPtr), false)
		{
		}

		/// <summary>
		/// Deletes the native object this wrapper owns.
		/// </summary>
		protected override unsafe void DeleteUnmanagedObject()
		{
			NativeHeap.Free(UnmanagedObject.ToPointer());
		}
	}
	/// <summary>
	/// Carries the calculator function name and its result to prolog and epilog handlers.
	/// </summary>
	public class FuncPrologEpilogEventArgs : EventArgs
	{
		public string FuncName;
		public CalcResult Result;
		public FuncPrologEpilogEventArgs(string funcName, CalcResult result)
		{
			FuncName = funcName;
			Result = result;
		}
	}
}
