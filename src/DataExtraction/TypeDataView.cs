/*
 * Extends DataView with its own row order: a list maps each view position to a base position and
 * is rebuilt by Resort from the Sort text. The indexer rebuilds the list whenever its length
 * differs from the expected count (the base count, one less when the report has a subtotal row),
 * so adding or removing rows triggers a resort on the next access. Enumeration through IEnumerable
 * uses TypeDVEnumerator, which reads rows through that indexer and so sees the custom order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;

namespace EvnoTec.ZaldeLix.DataExtraction
{
    public partial class TypeDataView : DataView,IList, ICollection, IEnumerable
    {
        private class TypeDVEnumerator : IEnumerator
        {
			/// <summary>
			/// Starts at -1, so the first MoveNext lands on position 0.
			/// </summary>
			private int m_pos;
			private TypeDataView m_dv;
			public TypeDVEnumerator(TypeDataView dv)
			{
				this.m_dv = dv;
				this.Reset();
			}

			/// <summary>Set enumerator to next position and check whether reach end.</summary>
			/// <returns>True if not reach end, false if reach end.</returns>
			public virtual bool MoveNext()
			{
				this.m_pos = this.m_pos + 1;
				TypeDataView dv = this.m_dv;
				// Uses the live Count: with Count 3, MoveNext returns true at positions 0, 1 and 2
				// and false at 3.
				return dv != null && dv.Count > this.m_pos;
			}

			/// <summary>Set enumerator to begining position.</summary>
			public virtual void Reset()
			{
				this.m_pos = -1;
			}

			/// <summary>Get current element value.</summary>
			/// <returns>Current element.</returns>
			public virtual object Current
			{
				get
				{
					// Goes through the overriding indexer, so rows come in the custom order.
					return this.m_dv[this.m_pos];
				}
			}
        }
        /// <summary>
        /// Entry i holds the base position shown at view position i.
        /// </summary>
        private List<int> m_iList;
        private DataColumn[] m_sortColumns;
        /// <summary>
        /// Holds ListSortDirection values, one per entry of m_sortColumns.
        /// </summary>
        private Enum[] m_sortDirs;
        private string m_strSort;
        private DxReport m_dxReport;
        private static System.Text.RegularExpressions.Regex sSortRegex;
        /// <summary>
        /// Only decides whether a mapping entry past the base count throws in the indexer.
        /// </summary>
        private bool m_bEnableResort;
        static TypeDataView()
		{
			// A name is either bracketed, which allows spaces, or a run of non-space characters,
			// followed optionally by ASC or DESC in any case. Example: "[Unit Price] desc" gives
			// name "Unit Price", order desc.
			TypeDataView.sSortRegex = new System.Text.RegularExpressions.Regex("^((\\[(?<ColName>.+)\\])|(?<ColName>\\S+))([ ]+(?<Order>ASC|DESC))?$", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.ExplicitCapture);
		}

        public TypeDataView(DataTable dt, DxReport rpt)
			: base(dt)
		{
			// If an assignment throws, the base view is disposed before the exception leaves the
			// constructor.
			bool flag = false;
			try
			{
				this.m_iList = new List<int>();
				this.m_strSort = string.Empty;
				this.m_bEnableResort = true;
				this.m_dxReport = rpt;
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					base.Dispose(true);
				}
			}
		}

        internal virtual IEnumerator GetEnumeratorOverride()
		{
			return new TypeDataView.TypeDVEnumerator(this);
		}

        IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumeratorOverride();
		}

        public new string Sort
        {
			get
			{
				return this.m_strSort;
			}
			set
			{
				// Also passed to the base view; the copy kept here is the text Resort parses.
				base.Sort = value;
				this.m_strSort = value;
			}
		}

        public bool ResortEnabled
        {
            get
            {
                return this.m_bEnableResort;
            }
            set
            {
                this.m_bEnableResort = value;
            }
        }

        public virtual object this[int index]
		{
			get
			{
				DxReport report = this.m_dxReport;
				if (report != null && report.HasSubTotalRow)
				{
					// The subtotal row is excluded from the mapping, so one entry fewer is
					// expected.
					if (this.m_iList.Count != base.Count - 1)
					{
						this.Resort();
					}
				}
				else if (this.m_iList.Count != base.Count)
				{
					this.Resort();
				}
				// An index past the mapping, such as the subtotal row at base.Count - 1, reads
				// that base position unchanged, which keeps the subtotal last.
				int i = index;
				if (index < this.m_iList.Count)
				{
					if (this.m_iList[index] >= base.Count)
					{
						// With resorting disabled, a stale entry falls back to the raw index
						// instead of throwing.
						if (this.m_bEnableResort)
						{
							throw new IndexOutOfRangeException("base[i] out of range");
						}
					}
					else
					{
						i = this.m_iList[index];
					}
				}
				return base[i];
			}
			set
			{
				throw new NotImplementedException("IList.this[int i] prop set not implemented for TypeDataView");
			}
		}

        /// <summary>
        /// Rebuilds the mapping from view positions to base positions by the sort text: values
        /// that are numbers compare as numbers, others as text without case, empty values first,
        /// rows of equal keys in their base order. The report's subtotal row is left out of the
        /// mapping, so it stays last.
        /// </summary>
        public virtual void Resort()
		{
			int count = base.Count;
			DxReport report = this.m_dxReport;
			// The count > 0 test keeps an empty view from getting a count of -1.
			if (report != null && report.HasSubTotalRow && count > 0)
			{
				count--;
			}
			List<DataColumn> columns = new List<DataColumn>();
			List<Enum> dirs = new List<Enum>();
			if (!string.IsNullOrEmpty(this.m_strSort) && this.Table != null)
			{
				// Parts that fail the pattern or name no existing column are skipped without
				// error; Columns[name] returns null for an unknown name.
				foreach (string part in this.m_strSort.Split(','))
				{
					System.Text.RegularExpressions.Match match = TypeDataView.sSortRegex.Match(part.Trim());
					if (!match.Success)
					{
						continue;
					}
					DataColumn column = this.Table.Columns[match.Groups["ColName"].Value];
					if (column == null)
					{
						continue;
					}
					columns.Add(column);
					dirs.Add(string.Compare(match.Groups["Order"].Value, "DESC", true) == 0 ? System.ComponentModel.ListSortDirection.Descending : System.ComponentModel.ListSortDirection.Ascending);
				}
			}
			this.m_sortColumns = columns.ToArray();
			this.m_sortDirs = dirs.ToArray();
			// With no usable sort column the mapping stays the identity.
			List<int> list = new List<int>(count);
			for (int i = 0; i < count; i++)
			{
				list.Add(i);
			}
			if (this.m_sortColumns.Length != 0)
			{
				List<DataRow> rows = new List<DataRow>(count);
				for (int i = 0; i < count; i++)
				{
					rows.Add(base[i].Row);
				}
				// Rows whose keys are equal keep their base order.
				list.Sort(delegate(int a, int b)
				{
					for (int k = 0; k < this.m_sortColumns.Length; k++)
					{
						int result = TypeDataView.CompareValues(rows[a][this.m_sortColumns[k]], rows[b][this.m_sortColumns[k]]);
						if (result != 0)
						{
							// Descending negates the comparison for that column only, so each key
							// keeps its own direction.
							return (System.ComponentModel.ListSortDirection)this.m_sortDirs[k] == System.ComponentModel.ListSortDirection.Descending ? -result : result;
						}
					}
					return a.CompareTo(b);
				});
			}
			this.m_iList = list;
		}

        /// <summary>
        /// Empty values (null, DBNull, or empty text) sort first. When both values parse as
        /// invariant-culture numbers they compare numerically, otherwise as current-culture text
        /// ignoring case. Example: "10" vs "9" gives 1 numerically, though as text "10" would come
        /// first.
        /// </summary>
        private static int CompareValues(object a, object b)
		{
			bool aEmpty = a == null || a == DBNull.Value || a.ToString().Length == 0;
			bool bEmpty = b == null || b == DBNull.Value || b.ToString().Length == 0;
			if (aEmpty || bEmpty)
			{
				return aEmpty == bEmpty ? 0 : (aEmpty ? -1 : 1);
			}
			double da;
			double db;
			if (double.TryParse(Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out da)
				&& double.TryParse(Convert.ToString(b, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out db))
			{
				return da.CompareTo(db);
			}
			return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
		}
    }
}
