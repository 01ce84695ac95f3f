/*
 * Wraps one named system variable for data binding. Each read or write of Value goes through a
 * native result buffer that is allocated, converted and then released, and any exception is passed
 * to RibbonUpdataEngine.NetExceptionProcess. Change notifications arrive through OnValueChanged
 * and OnActivated, which raise PropertyChanged on this object. OnValueChanged also notifies the
 * shared SystemVariables object under the variable's name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Windows.Data
{
	public sealed class SystemVariable: INotifyPropertyChanged, ITrueValueAble, IDisposable
	{
		private const int RTNORM = 5100;

		private PropertyChangedEventHandler PropertyChangedPri;

		private object m_mutedValue;

		private ZcDiSysVar m_pImp;

		private Type m_type;

		private TrueValues mTrueValues;

		private static HashSet<string> m_ImmediateSysvar;

		public SystemVariable(string sysName)
		{
			ZcDiSysVar var = new ZcDiSysVar();
			var.Name = sysName;
			m_pImp = var;
		}

		public unsafe object Value
		{
			get
			{
				resbuf* val2 = Module1.zcutNewRb(5019);
				try
				{
					// Only an RTNORM result is converted; any other result, or an exception, makes
					// the getter return null, and the finally block releases the buffer in every
					// case.
					if ((int)ZcDiSysVar.getValue(m_pImp, val2) == RTNORM)
					{
						// Keeps this wrapper, and so m_pImp, reachable until the native call has
						// finished.
						GC.KeepAlive(this);
						IntPtr value = new IntPtr(val2);
						return Marshaler.ResbufToObject(value);
					}
				}
				catch (System.Exception e)
				{
					RibbonUpdataEngine.NetExceptionProcess(e);
				}
				finally
				{
					Module1.zcutRelRb(val2);
				}
				return null;
			}
			set
			{
				// A DoNothing value from a binding leaves the variable untouched and allocates no
				// buffer.
				if (object.ReferenceEquals(value, DataBindings.DoNothing))
				{
					return;
				}
				resbuf* val = Module1.zcutNewRb(5019);
				try
				{
					IntPtr value2 = new IntPtr(val);
					Marshaler.ObjectToResbuf(value, value2);
					ZcDiSysVar.setValue(m_pImp, val, true);
				}
				catch (System.Exception e)
				{
					RibbonUpdataEngine.NetExceptionProcess(e);
				}
				finally
				{
					Module1.zcutRelRb(val);
				}
				GC.KeepAlive(this);
			}
		}

		public TrueValues TrueValues
		{
			get
			{
				if (null == mTrueValues)
				{
					// Created on first access and reused afterwards.
					mTrueValues = new TrueValues(this);
				}
				return mTrueValues;
			}
		}

		public event PropertyChangedEventHandler PropertyChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				PropertyChangedPri = (PropertyChangedEventHandler)Delegate.Combine(PropertyChangedPri, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				PropertyChangedPri = (PropertyChangedEventHandler)Delegate.Remove(PropertyChangedPri, value);
			}
		}

		protected void raise_PropertyChanged(object val0, PropertyChangedEventArgs val1)
		{
			// Copying the delegate first means that a handler removed on another thread between
			// the check and the call cannot leave a null to invoke.
			PropertyChangedEventHandler propertyChangedPri = PropertyChangedPri;
			if (propertyChangedPri != null)
			{
				propertyChangedPri.Invoke(val0, val1);
			}
		}

		public void OnPropertyChanged(string info)
		{
			raise_PropertyChanged(this, new PropertyChangedEventArgs(info));
		}

		public double Maximum => m_pImp.Maximum;

		public double Minimum => m_pImp.Minimum;

		public bool IsEnabled
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_pImp.IsActive != 0.0;
			}
		}

		public object MutedValue
		{
			get
			{
				return m_mutedValue;
			}
			set
			{
				m_mutedValue = value;
			}
		}

		public string Name => m_pImp.Name;

		public Type ValueType
		{
			get
			{
				// Caches the runtime type of the first value read; later reads do not update it.
				if (null == m_type)
				{
					m_type = Value.GetType();
				}
				return m_type;
			}
		}

		private static string[] G_ImmediateSysvar = new string[0];

		public static HashSet<string> ImmediateSysvar
		{
			get
			{
				// Built once from G_ImmediateSysvar on first access; the set uses the default
				// string comparer, so OnSysvarImmediateChanged matches names case-sensitively.
				if (null == m_ImmediateSysvar)
				{
					m_ImmediateSysvar = new HashSet<string>();
					string[] gImmediateSysvar = G_ImmediateSysvar;
					for (int i = 0; i < gImmediateSysvar.Length; i++)
					{
						string item = gImmediateSysvar[i];
						m_ImmediateSysvar.Add(item);
					}
				}
				return m_ImmediateSysvar;
			}
		}

		internal void OnActivated([MarshalAs(UnmanagedType.U1)] bool active)
		{
			raise_PropertyChanged(this, new PropertyChangedEventArgs("IsEnabled"));
		}

		internal void OnValueChanged(object value)
		{
			// Raises Value on this object first, then the collection-level change keyed by
			// m_pImp.Name.
			raise_PropertyChanged(this, new PropertyChangedEventArgs("Value"));
			((SystemVariables)(RibbonUpdataEngine.UIBindings.SystemVariables)).OnPropertyChanged(m_pImp.Name);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal bool OnSysvarImmediateChanged()
		{
			return ImmediateSysvar.Contains(Name);
		}

		private void ReleaseResources()
		{
		}

		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseResources();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
