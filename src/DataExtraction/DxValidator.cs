/*
 * A filter answers IsOk for each item. The value-list variant holds a set of values together with
 * a ValuesAreOk switch.
 */
using System;
using System.Collections;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	public interface IDxFilter
	{
		bool IsOk(object item);
	}

	internal interface IDxValueListFilter : IDxFilter, IEnumerable
	{
		bool ValuesAreOk { get; set; }
		int Count { get; }
		void Add(Object val);
		void Clear();
		bool Contains(Object val);
		void Remove(Object val);
	}
}
