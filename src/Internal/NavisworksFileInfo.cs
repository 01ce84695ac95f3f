/*
 * A mutable record of a file's size, optional modification time and revision id. It has a copy
 * constructor and a default of size zero, no time, tick zero and an empty id.
 */
using System;

namespace EvnoTec.ZaldeLix.Internal
{
	public class NavisworksFileInfo
	{
		public ulong m_fileSize;

		public bool m_hasModificationTime;

		public DateTime m_modificationTime;

		public string m_revisionId;

		/// <summary>
		/// Copies field by field; obj must not be null, because reading its fields would throw
		/// NullReferenceException.
		/// </summary>
		public NavisworksFileInfo(NavisworksFileInfo obj)
		{
			m_fileSize = obj.m_fileSize;
			m_hasModificationTime = obj.m_hasModificationTime;
			m_modificationTime = obj.m_modificationTime;
			m_revisionId = obj.m_revisionId;
		}

		public NavisworksFileInfo()
		{
			m_fileSize = 0uL;
			m_hasModificationTime = false;
			DateTime modificationTime = new DateTime(0L);
			m_modificationTime = modificationTime;
			m_revisionId = "";
		}
	}
}
