/*
 * Set-style collections whose Add and Remove report success as a bool. The drawing list accepts
 * either path strings or Database objects.
 */
using System;
using System.Collections;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	public interface IDxSet : IEnumerable, ICollection
	{
		bool Add(Object item);
		void Clear();
		bool Remove(Object item);
	}

	public interface IDxDrawingList : IDxSet, IEnumerable, ICollection
	{
		bool Add(string item);
		bool Add(DatabaseServices.Database item);
		bool Remove(string item);
		bool Remove(DatabaseServices.Database item);
		bool CurrentDwgOnly { get; set; }
	}
}
