/*
 * Enumerates the ids of block references that sit directly in layout blocks of a database. The id
 * list is built lazily on the first MoveNext, inside one read-only transaction, and Current then
 * indexes into it. Setting Database or calling Reset drops the list, so the next MoveNext builds
 * it again.
 */
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	/// <summary>
	/// Walks the block references of a drawing's layouts (model space, then the paper spaces),
	/// giving their ids.
	/// </summary>
	[Serializable]
	internal class DxBlockReferenceEnumerator : IDxDwgObjectEnumerator
	{
		/// <summary>
		/// None of the walk state is serialized. After deserialization, set Database; its setter
		/// calls Reset, which restores the starting position.
		/// </summary>
		[NonSerialized]
		private Database m_database;
		[NonSerialized]
		private List<ObjectId> m_ids;
		[NonSerialized]
		private int m_position = -1;

		public DxBlockReferenceEnumerator()
		{
		}

		public virtual Database Database
		{
			get { return m_database; }
			set
			{
				m_database = value;
				Reset();
			}
		}

		public virtual Type[] ItemTypes
		{
			// A new array is built on every call, so a caller can change it without affecting
			// later calls.
			get { return new Type[] { typeof(BlockReference) }; }
		}

		public virtual object Current
		{
			get
			{
				// Throws before the first MoveNext, after Reset, and once the walk is past the
				// end.
				if (null == m_ids || m_position < 0 || m_position >= m_ids.Count)
					throw new InvalidOperationException();
				return m_ids[m_position];
			}
		}

		public virtual bool MoveNext()
		{
			if (null == m_ids)
			{
				if (null == m_database)
					throw new InvalidOperationException("The database to walk is not set");
				m_ids = CollectIds(m_database);
			}
			// Example with 2 ids: MoveNext moves the position from -1 to 0 and then 1, returning
			// true each time, then to 2, returning false. Later calls leave it at 2 and keep
			// returning false.
			if (m_position < m_ids.Count)
				m_position++;
			return m_position < m_ids.Count;
		}

		public virtual void Reset()
		{
			m_ids = null;
			m_position = -1;
		}

		private static List<ObjectId> CollectIds(Database db)
		{
			List<ObjectId> ids = new List<ObjectId>();
			// Only ids are kept, so the transaction can close before enumeration starts.
			using (ReadOnlyTransaction tr = new ReadOnlyTransaction(db))
			{
				BlockTable bt = tr.GetObject(db.BlockTableId) as BlockTable;
				if (null == bt)
					return ids;
				foreach (ObjectId btrId in bt)
				{
					BlockTableRecord btr = tr.GetObject(btrId) as BlockTableRecord;
					// Non-layout block definitions are skipped, so references nested inside other
					// blocks are never collected.
					if (null == btr || !btr.IsLayout)
						continue;
					foreach (ObjectId id in btr)
					{
						if (tr.GetObject(id) is BlockReference)
							ids.Add(id);
					}
				}
			}
			return ids;
		}
	}
}
