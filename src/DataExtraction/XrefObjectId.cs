using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	/// <summary>
	/// An object of this drawing, or an object inside an xref: then the xref's block record in
	/// this drawing plus the object's handle in the xref's database.
	/// </summary>
	internal struct XrefObjectId
	{
		private ObjectId m_id;
		private Handle m_handle;
		private bool m_bXref;

		public XrefObjectId(ObjectId id)
		{
			m_id = id;
			m_handle = new Handle();
			m_bXref = false;
		}

		public XrefObjectId(ObjectId xrefBtrId, Handle handle)
		{
			m_id = xrefBtrId;
			m_handle = handle;
			m_bXref = true;
		}

		/// <summary>
		/// The stored id: the object itself, or for an xref object the xref's block record.
		/// </summary>
		public ObjectId ObjectId
		{
			get { return m_id; }
		}

		public bool IsXref
		{
			get { return m_bXref; }
		}

		/// <summary>
		/// The object's id: for an xref object, its handle looked up in the xref's database
		/// (Null when the xref is not loaded or the handle is gone).
		/// </summary>
		public ObjectId ResolveObjectId()
		{
			if (!m_bXref)
				return m_id;
			if (!DxUtil.IsValidObjectId(m_id))
				return ObjectId.Null;
			using (ReadOnlyTransaction tr = new ReadOnlyTransaction(m_id.Database))
			{
				BlockTableRecord btr = tr.GetObject(m_id) as BlockTableRecord;
				Database xdb = null == btr ? null : btr.GetXrefDatabase(false);
				return DxUtil.HandleToObjectId(xdb, m_handle);
			}
		}

		/// <summary>
		/// A soft pointer to the stored id, followed for an xref object by the handle.
		/// </summary>
		public ResultBuffer Serialize()
		{
			ResultBuffer buf = new ResultBuffer(new TypedValue((int)DxfCode.SoftPointerId, m_id));
			if (m_bXref)
				buf.Add(new TypedValue((int)DxfCode.Handle, m_handle.ToString()));
			return buf;
		}

		/// <summary>
		/// Reads the XrefObjectId at the front of buf; rest is what follows it, or null when
		/// nothing does.
		/// </summary>
		public static XrefObjectId Deserialize(ResultBuffer buf, out ResultBuffer rest)
		{
			TypedValue[] vals = buf.AsArray();
			if (vals.Length == 0 || vals[0].TypeCode != (int)DxfCode.SoftPointerId)
				throw new ArgumentException("buf");
			int next = 1;
			XrefObjectId id = new XrefObjectId((ObjectId)vals[0].Value);
			if (vals.Length > 1 && vals[1].TypeCode == (int)DxfCode.Handle)
			{
				id = new XrefObjectId(id.m_id, DxUtil.StringToHandle(vals[1].Value.ToString()));
				next = 2;
			}
			rest = vals.Length > next ? new ResultBuffer(new List<TypedValue>(vals).GetRange(next, vals.Length - next).ToArray()) : null;
			return id;
		}
	}
}
