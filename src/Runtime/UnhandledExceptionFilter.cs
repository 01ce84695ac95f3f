/*
 * Decides what happens to an unhandled exception. When it comes from managed code and a dialog
 * handler has been set, the handler reports it; otherwise the exception text goes to standard
 * error and the process exits with code -1. An exception counts as managed unless it is an SEH
 * exception or an access violation, or it was thrown by a method that is a P/Invoke stub, or by an
 * internal call or unmanaged method declared outside mscorlib.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Diagnostics.CodeAnalysis;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Runtime
{
	public partial class UnhandledExceptionFilter
	{
		private static bool IsManagedException(System.Exception e)
		{
			Type type = e.GetType();
			bool result;
			if (type == typeof (System.Runtime.InteropServices.SEHException))
			{
				result = false;
			}
			else
			{
				if (type == typeof (System.AccessViolationException))
				{
					result = false;
				}
				else
				{
					MethodBase targetSite = e.TargetSite;
					if (null != targetSite)
					{
						// PrivateScope is zero, so this tests whether the throwing method is a
						// P/Invoke stub.
						if ((targetSite.Attributes & MethodAttributes.PinvokeImpl) != MethodAttributes.PrivateScope)
						{
							result = false;
							return result;
						}
						MethodInfo methodInfo = targetSite as MethodInfo;
						if (null != methodInfo)
						{
							Type reflectedType = methodInfo.ReflectedType;
							if (!UnhandledExceptionFilter.IsManagedFunction(methodInfo.GetMethodImplementationFlags (), reflectedType))
							{
								result = false;
								return result;
							}
						}
						else
						{
							ConstructorInfo constructorInfo = targetSite as ConstructorInfo;
							if (null != constructorInfo)
							{
								Type reflectedType = constructorInfo.ReflectedType;
								if (!UnhandledExceptionFilter.IsManagedFunction(constructorInfo.GetMethodImplementationFlags (), reflectedType))
								{
									result = false;
									return result;
								}
							}
						}
					}
					// Reached when no check found a native origin, including when TargetSite is
					// null.
					result = true;
				}
			}
			return result;
		}
		private static bool IsManagedFunction(MethodImplAttributes attrs, Type reflectedType)
		{
			bool result;
			// Plain IL methods count as managed; internal calls and unmanaged methods count as
			// managed only when declared in mscorlib.dll, compared without regard to case.
			if ((attrs & (MethodImplAttributes.InternalCall | MethodImplAttributes.Unmanaged)) == MethodImplAttributes.IL)
			{
				result = true;
			}
			else
			{
				if (null != reflectedType && null != reflectedType.Module && null != reflectedType.Module.Name)
				{
					if (string.Compare(reflectedType.Module.Name, "mscorlib.dll", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
					{
						result = true;
						return result;
					}
				}
				result = false;
			}
			return result;
		}
		
		public static void CerOrShowExceptionDialog(System.Exception e)
		{
			// With no handler this call exits first, so the line below runs only once a handler is
			// set.
			CerAndExitIfNeeded(e, null == m_pShowExceptionDialog);
			m_pShowExceptionDialog(e);
		}
		
		/// <summary>
		/// An exception that is not managed (SEH, access violation, thrown in native code) leaves
		/// the process in an unknown state, and so does one with no dialog handler to report it: the
		/// error is reported on the standard error stream and the process ends.
		/// </summary>
		internal static void CerAndExitIfNeeded(System.Exception e, bool noDialogHandler)
		{
			if (noDialogHandler || !IsManagedException(e))
			{
				Console.Error.WriteLine(e.ToString());
				// Environment.Exit does not return, so the caller's later code is skipped.
				Environment.Exit(-1);
			}
		}

		internal static void FirstChanceExceptionEventHandler(object sender, FirstChanceExceptionEventArgs e)
		{
			try
			{
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Setting null brings back the exit path for every later exception.
		/// </summary>
		internal static void SetShowExceptionDialogHandler(ShowExceptionDialogHandler handler)
		{
			m_pShowExceptionDialog = handler;
		}
		internal static void UnhandledExceptionEventHandler(object sender, UnhandledExceptionEventArgs e)
		{
			UnhandledExceptionFilter.CerOrShowExceptionDialog((System.Exception)e.ExceptionObject);
		}
		
		private static ShowExceptionDialogHandler m_pShowExceptionDialog;
	}
}
