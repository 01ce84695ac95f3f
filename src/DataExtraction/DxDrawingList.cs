/*
 * Keeps drawings keyed by their lower-cased filename. Each value is either the filename string or
 * an open Database, and adding the same name again replaces the earlier entry. While
 * CurrentDwgOnly is set, the stored entries are kept but ignored: Add and Remove refuse, and
 * enumeration, CopyTo and Count report only the host's working database. Serialization reduces
 * every entry to a filename, so a deserialized list holds only strings. When CurrentDwgOnly is
 * set, the stored items are neither written nor read back.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	/// <summary>
	/// Serializable collection of drawing files.
	/// The objects in the collection are databases. Each opened drawing file is
	/// a database, and unopened drawing files are represented by 
	/// filename strings.
	/// This class is used in two places. The OBJECT Drawings property on a manual
	/// extraction dialog is a DrawingList. Also, the process driver and its clients
	/// communicate drawing file lists using this class after serialization.
	/// </summary>
	[Serializable]
	class DxDrawingList : IDxDrawingList, ISerializable
	{
		/// <summary>
		/// Key is the lower-cased filename and value is the string or Database that was added, so
		/// "C:\A.dwg" and "c:\a.dwg" share one slot.
		/// </summary>
		private Hashtable m_items; 

		/// <summary>
		/// Copy constructor
		/// </summary>
		public DxDrawingList(DxDrawingList items)
		{
			// Starts empty so that a null source still yields a usable, empty list.
			m_items = new Hashtable();

			if (null != items)
			{
				m_currentDwgOnly = items.m_currentDwgOnly;
				// Hashtable.Clone is shallow, so the copy shares the same Database and string
				// objects as the source.
				m_items = items.m_items.Clone() as Hashtable;
			}
		}

		/// <summary>
		/// Default constructor
		/// </summary>
		public DxDrawingList() 
		{
			m_items = new Hashtable();
		}

		/// <summary>
		/// Deserialization constructor
		/// </summary>
		protected DxDrawingList(SerializationInfo info, StreamingContext context)
		{
			m_items = new Hashtable();

			// The flag is read first because when it is set the serialized items are skipped
			// entirely.
			bool tmp_cdo = SerializationUtil.GetBoolean("m_currentDwgOnly", info);
			m_currentDwgOnly = tmp_cdo;

			if (tmp_cdo == true)
			{
				m_items = new Hashtable();
				return;
			}

			// Items written by GetObjectData are always filename strings, never Database objects.
			m_items = SerializationUtil.GetValue(
				"m_items", typeof(Hashtable), info) as Hashtable;
		}

		/// <summary>
		/// This method converts the filename to lower case and adds it to the collection.
		/// </summary>
		public virtual bool Add(string filename)
		{
			if (m_currentDwgOnly)
				return false;

			// Null or empty filenames yield a null key and are rejected with false.
			string hash_key = GetKeyFromFileName(filename);
			if (null == hash_key)
				return false;

			// Indexer assignment overwrites, e.g. adding "C:\A.dwg" after a Database named
			// "c:\a.dwg" leaves only the string under key "c:\a.dwg".
			m_items[hash_key] = filename;

			return true;
		}

		/// <summary>
		/// Interface implementation. Object must be string or Database
		/// </summary>
		public virtual bool Add(object item)
		{
			// Exact type comparison, so subclasses of string or Database are not accepted and
			// return false.
			if (typeof(string) == item.GetType()) 
				return Add(item as string);
			
			if (	(typeof(Database) == item.GetType())
					&& Add(item as Database)
				)
				return true;

			return false;
		}

		/// <summary>
		/// This method converts the database's filename to lower case and adds this database to the 
		/// list using the lower case filename as the key.
		/// </summary>
		public virtual bool Add(Database db)
		{
			if (null == db)
				return false;

			if (m_currentDwgOnly)
				return false;

 			// The Database is keyed by its own Filename, so a database with no filename cannot be
 			// added.
 			string hash_key = GetKeyFromFileName(db.Filename);
			if (null == hash_key)
				return false;

			m_items[hash_key] = db;

			return true;
		}

		public virtual void Clear()
		{
			// Only the stored items are cleared; the CurrentDwgOnly flag is unchanged.
			m_items.Clear();
		}

		public virtual void CopyTo(Array array, int index)
		{
			// In current-only mode exactly one slot at index is written, holding the working
			// database, which may be null.
			if (true == m_currentDwgOnly)
				array.SetValue(curdb, index);
			else
				m_items.Values.CopyTo(array, index);
		}

		public virtual IEnumerator GetEnumerator()
		{
			if (false == m_currentDwgOnly)
				return m_items.Values.GetEnumerator();
 			
			// A fresh list is built on every call; it is empty when no working database exists.
			ArrayList tmp_ar = new System.Collections.ArrayList();

			if (null != curdb)
				tmp_ar.Add(curdb);

			return tmp_ar.GetEnumerator();
		}

		/// <summary>ISerializable implementation.</summary>
		public virtual void GetObjectData(
			SerializationInfo info, StreamingContext context
		)
		{
			if (null == info)
				return;

			// Get a filename list.
			DxDrawingList tmpDl = new DxDrawingList();

			// In current-only mode tmpDl stays empty, so only the flag and an empty table are
			// written.
			if (CurrentDwgOnly == false)	// Max performance if true
			{
				System.Collections.ArrayList tmp_al = new System.Collections.ArrayList();

				System.Collections.IEnumerator tmp_en = GetEnumerator();

				while (tmp_en.MoveNext())
				{
					object tmp_item = tmp_en.Current;
					if (typeof(Database) == tmp_item.GetType())
					{
						// Open databases are replaced by their filename; entries of any other type
						// are dropped.
						tmp_al.Add(DxUtil.GetDatabaseFilename(tmp_item as Database));
					}
					else if (typeof(string) == tmp_item.GetType())
					{
						tmp_al.Add(tmp_item);
					}
				}

				System.Collections.IEnumerator tmp_en2 = tmp_al.GetEnumerator();
				while (tmp_en2.MoveNext())
				{
					string filename = (string)tmp_en2.Current;
					// Re-adding through tmpDl.Add re-applies the lower-case key, so the written
					// table has the same keys as this one but only string values.
					tmpDl.Add(filename);
				}
			}

			info.AddValue("m_currentDwgOnly", m_currentDwgOnly);

			// Always written, even when empty, so the deserialization constructor finds the key.
			info.AddValue("m_items", tmpDl.m_items);
		}

		/// <summary>
		/// The method converts the filename to lower case and removes it from the list
		/// using the lower case filename as the key.
		/// </summary>
		public virtual bool Remove(string filename)
		{
			if (m_currentDwgOnly)
				return false;

 			string hash_key = GetKeyFromFileName(filename);
			if (null == hash_key )
				return false;

			// Returns false when no entry has that name, leaving the table untouched.
			if (false == m_items.Contains(hash_key))
				return false;

			m_items.Remove(hash_key);

			return true;
		}

		/// <summary>Interface implementation. Object must be string or a Database.
		/// </summary>		
		public virtual bool Remove(object item)
		{
			if (typeof(string) == item.GetType()) 
				return Remove(item as string);
			
			if (	(typeof(Database) == item.GetType())
					&& Remove(item as Database)
				)
				return true;

			return false;
		}

		/// <summary>
		/// The method removes the database from the list using the filename of 
		/// the drawing as the key.
		/// </summary>
		public virtual bool Remove(Database db)
		{
			if (m_currentDwgOnly)
				return false;

			if (null == db)
				return false;

			// Removal goes by filename key, so it drops whatever entry has that name, whether it
			// was added as a string or as a Database.
			return Remove(db.Filename);
		}

		//--- Protected ---
	
		/// <summary>
		/// Convert filename to a string suitable to use as a hash key.
		/// </summary>
		protected string GetKeyFromFileName(string filename)
		{
			// A null key tells every caller to reject the input.
			if ((null == filename) || (0 == filename.Length))
				return null;

			return filename.ToLower();
		}

		/// <summary>Currently open drawing database or null.</summary>
		protected Database curdb
		{
			get
			{
				// Read on each access, so it follows whichever database the host currently treats
				// as working.
				return HostApplicationServices.WorkingDatabase; 
			}
		}

		//--- Public ---

		public virtual bool IsSynchronized
		{get{return false;}}

		public virtual object SyncRoot
		{get{return null;}}

		/// <summary>
		/// Currently open drawing returned only if true.
		/// </summary>
		public virtual bool CurrentDwgOnly
		{
			get	{ return m_currentDwgOnly; }
			// Changing the flag never touches m_items; stored entries reappear when it is turned
			// off again.
			set { m_currentDwgOnly = value; }
		}
		private bool m_currentDwgOnly = false;

		/// <summary>Number of items in the collection.</summary>
		public virtual int Count
		{
			get
			{
 				// Only if current, max of one.
 				if (m_currentDwgOnly && (null != curdb))
					return 1;
				
				return m_items.Count; 
			}
		}

	}
}
