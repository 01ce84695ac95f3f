using System;
using System.Collections;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Windows.ToolPalette
{
	/// <summary>
	///  Represents the collection of schemes used by the tool palette engine.
	/// </summary>
	public sealed class SchemeCollection : ICollection
	{
		#region Methods
		/// <summary>
		/// Copy the content of the collection to a array.
		/// </summary>
		public void CopyTo (System.Array array, int index)
		{
			// Writes Count elements starting at array[index]; the array must hold index + Count
			// slots or SetValue throws.
			for (int i = 0; i < this.Count; i++)
			{
				array.SetValue (this[i], i + index);
			}
		}

		/// <summary>
		/// Copy the content of the collection to a array.
		/// </summary>
		public void CopyTo (Scheme[] array, int index)
		{
			for (int i = 0; i < this.Count; i++)
			{
				// The array must have room for index + Count entries, otherwise the assignment
				// throws IndexOutOfRangeException.
				array[i + index] = this[i];
			}
		}

		/// <summary>
		///  Gets a scheme with the specified name.
		/// </summary>
		/// <param name="name">Designates the scheme name.</param>
		/// <returns>Returns the instance of the specified scheme.</returns>
		public unsafe Scheme Find (string name)
		{
			if (null == name)
			{
				throw new ArgumentNullException ();
			}

			int i = 0;
			// The scheme list is fetched again on every pass, so Find sees any change made to the
			// engine's list during the loop.
			for (; i < m_mgr->getSchemes ().length (); i++)
			{
				char* str = m_mgr->getSchemes ()[i]->nameLocalized ();
				// Compares against the localized name with ordinal, case-sensitive string
				// equality, so a name differing only in case is not found.
				if (name == new string (str))
				{
					// Passes false so the wrapper does not delete the engine-owned scheme.
					return Scheme.Create (new IntPtr (m_mgr->getSchemes ()[i]), false);
				}
			}
			// A missing scheme yields null rather than an exception.
			return null;
		}

		unsafe ZcTcManager* m_mgr;

		internal unsafe SchemeCollection (ZcTcManager* mgr)
		{
			m_mgr = mgr;
		}


		#region IEnumerable Members
		/// <summary>
		///  Gets the enumerator for the scheme in the palette
		/// </summary>
		/// <returns>
		///  Returns an object that implements IEnumerable interface.
		/// </returns>
		public unsafe IEnumerator GetEnumerator ()
		{
			return new SchemeEnumeratorImpl (m_mgr);
		}
		#endregion

		/// <summary>
		///	Remove the scheme with the specified name .
		/// </summary>
		/// <param name="name">Designates the name of the scheme to remove.</param>
		public void Remove(string name)
		{
			// An unknown name comes back as null here and is reported as ArgumentNullException,
			// not as a not-found error.
			Scheme scheme = Find(name);
			if (null == scheme)
			{
				throw new ArgumentNullException();
			}

			Remove(scheme);
		}

		/// <summary>
		/// Remove the specified scheme.
		/// </summary>
		/// <param name="scheme">Designates the instance of the scheme to be removed.</param>
		public unsafe void Remove(Scheme scheme)
		{
			if (null == scheme)
			{
				throw new ArgumentNullException();
			}

			// CheckBoolean turns a false result from the engine into a managed failure.
			Interop.CheckBoolean(m_mgr->removeScheme(scheme.GetImpObj()));
		}

		#endregion

		#region ICollection Members
		/// <summary>
		/// Gets a value indicating whether the collection is synchronized (thread-safe).
		/// </summary>
		public bool IsSynchronized
		{
			[return : MarshalAs (UnmanagedType.U1)]
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the collection.
		/// </summary>
		public object SyncRoot
		{
			get
			{
				return null;
			}
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets the scheme with the specified index.
		/// </summary>
		public unsafe Scheme this[int index]
		{
			get
			{
				if (index >= 0 && index < this.Count)
				{
					return Scheme.Create (new IntPtr (m_mgr->getSchemes ()[index]), false);
				}
				// Index must lie in [0, Count); Count is read live from the engine each time.
				throw new ArgumentOutOfRangeException ();
			}
		}

		/// <summary>
		/// Gets the number of schemes in the collection.
		/// </summary>
		public unsafe int Count
		{
			get
			{
				return m_mgr->getSchemes ().length ();
			}
			set
			{
				// Count is read-only in effect; any assignment throws.
				throw new InvalidOperationException ();
			}
		}

		#endregion
	}

	/// <summary>
	/// Implements the IEnumerator interface for scheme collection.
	/// </summary>
	sealed class SchemeEnumeratorImpl : IEnumerator
	{
		unsafe ZcTcManager* m_mgr;

		int m_index;

		internal unsafe SchemeEnumeratorImpl (ZcTcManager* mgr)
		{
			m_mgr = mgr;
			m_index = -1;
		}

		#region IEnumerator Members
		[return : MarshalAs (UnmanagedType.U1)]
		public unsafe bool MoveNext ()
		{
			int index = m_index + 1;
			// The bound is re-read on every step, so the enumeration follows the engine list as it
			// stands at each call.
			if (index < m_mgr->getSchemes ().length ())
			{
				m_index = index;
				return true;
			}

			return false;
		}

		public void Reset ()
		{
			m_index = -1;
		}

		public unsafe object Current
		{
			get
			{
				if (m_index < 0 || m_index >= m_mgr->getSchemes ().length ())
				{
					throw new InvalidOperationException ();
				}
				return Scheme.Create (new IntPtr (m_mgr->getSchemes ()[m_index]), false);
			}
		}
		#endregion
	}
}
