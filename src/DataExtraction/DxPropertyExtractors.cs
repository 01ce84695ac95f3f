/*
 * Keeps property extractors in a Hashtable keyed by their Name and gathers properties from all of
 * them for one database object. For each extractor whose InitExtract accepts the object,
 * GetDxProperties asks for the requested names that extractor declares, or for all its names when
 * none are requested. It keeps the non-null results and then calls DoneExtract. Results follow
 * Hashtable enumeration order, not insertion order.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	[Serializable]
	internal class DxPropertyExtractors : IDxPropertyExtractors, IEnumerable, ISerializable
	{
		private Hashtable m_items;

		public virtual IDxPropertyExtractor this[string name]
		{
			get
			{
				return m_items[name] as IDxPropertyExtractor;
			}
			set
			{
				// Stores under the given key, which need not match the extractor's Name.
				m_items[name] = value;
			}
		}

		public virtual int Count => m_items.Count;

		public DxPropertyExtractors(int capacity)
		{
			m_items = new Hashtable(capacity);
		}

		public DxPropertyExtractors()
		{
			m_items = new Hashtable();
		}

		protected DxPropertyExtractors(SerializationInfo info, StreamingContext context)
		{
			// A missing items value, or one that is not a Hashtable, leaves an empty table.
			Hashtable hashtable = SerializationUtil.GetValue("items", typeof(Hashtable), info) as Hashtable;
			m_items = hashtable;
			if (null == hashtable)
			{
				m_items = new Hashtable();
			}
		}

		public virtual void Add(IDxPropertyExtractor extractor)
		{
			string text = ExtractorToKey(extractor);
			// An extractor with a null or empty Name is ignored, and one whose name already exists
			// replaces the earlier entry.
			if (text.Length > 0)
			{
				m_items[text] = extractor;
			}
		}

		public virtual void Clear()
		{
			m_items.Clear();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool Contains(string Name)
		{
			int result;
			if (Name != null && Name.Length > 0 && m_items.ContainsKey(Name))
			{
				result = 1;
			}
			else
			{
				result = 0;
			}
			return (byte)result != 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool Contains(IDxPropertyExtractor extractor)
		{
			int result;
			string text = ExtractorToKey(extractor);
			if (text.Length > 0 && m_items.ContainsKey(text))
			{
				result = 1;
			}
			else
			{
				result = 0;
			}
			return (byte)result != 0;
		}

		public virtual IDxProperty[] GetDxProperties(DBObject dbobj, string[] propnames)
		{
			IDxPropertyExtractor dxPropertyExtractor = default(IDxPropertyExtractor);
			int num = default(int);
			IEnumerator enumerator = default(IEnumerator);
			ArrayList arrayList = default(ArrayList);
			IDxProperty[] array = default(IDxProperty[]);
			IDisposable disposable = default(IDisposable);
			// A null propnames means each extractor reports every name it declares.
			bool flag = (byte)((propnames == null) ? 1 : 0) != 0;
			arrayList = new ArrayList();
			enumerator = m_items.Values.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					dxPropertyExtractor = (IDxPropertyExtractor)enumerator.Current;
					if (dxPropertyExtractor.InitExtract(dbobj))
					{
						string[] dxPropertyNames = dxPropertyExtractor.GetDxPropertyNames();
						if (flag)
						{
							// While flag holds, propnames is overwritten for each extractor, so
							// each one gets its own list.
							propnames = dxPropertyNames;
						}
						if (null != propnames && 0 != propnames.Length)
						{
							string[] array2 = propnames;
							num = 0;
							while (num < array2.Length)
							{
								string item = array2[num];
								// Example: asking for AcDxPropName_BlockName plus a name no
								// extractor declares requests only BlockName, and only from
								// extractors that declare it.
								if (flag || FindStringInArray(item, dxPropertyNames))
								{
									IDxProperty dxProperty = dxPropertyExtractor.GetDxProperty(item);
									if (dxProperty != null)
									{
										arrayList.Add(dxProperty);
									}
								}
								num++;
							}
							// DoneExtract runs on both branches, so once the loop completes no
							// extractor keeps the object bound.
							dxPropertyExtractor.DoneExtract();
						}
						else
						{
							dxPropertyExtractor.DoneExtract();
						}
					}
				}
			}
			finally
			{
				disposable = (enumerator as IDisposable);
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			// Copied into a typed array, which is empty when no extractor matched.
			array = new IDxProperty[arrayList.Count];
			arrayList.CopyTo(array, 0);
			return array;
		}

		public virtual IDxProperty[] GetDxProperties(DBObject dbobj)
		{
			return GetDxProperties(dbobj, null);
		}

		public virtual IEnumerator GetEnumerator()
		{
			return m_items.Values.GetEnumerator();
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("items", m_items);
		}

		public virtual void Remove(string Name)
		{
			m_items.Remove(Name);
		}

		public virtual void Remove(IDxPropertyExtractor extractor)
		{
			string text = ExtractorToKey(extractor);
			if (text.Length > 0)
			{
				m_items.Remove(text);
			}
		}

		/// <summary>
		/// An empty key marks an extractor that cannot be stored, and Add and Remove then skip it.
		/// </summary>
		private string ExtractorToKey(IDxPropertyExtractor extractor)
		{
			if (extractor != null && !(extractor.Name == null) && extractor.Name.Length > 0)
			{
				return extractor.Name;
			}
			return "";
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool FindStringInArray(string item, string[] items)
		{
			if (item != null && items != null)
			{
				int num = 0;
				if (0 < items.Length)
				{
					do
					{
						// Ordinal, case-sensitive comparison.
						if (item == items[num])
						{
							return true;
						}
						num++;
					}
					while (num < items.Length);
				}
			}
			return false;
		}
	}
}
