/*
 * Groups some rows of a DxDataReport under a selection flag and derives column information for
 * that group. GetSummary computes once, per column that isn't report-only, the common-or-varies
 * value over the rows and caches it. Columns keeps the report's columns that have a summary entry,
 * in report order, and FindColumns narrows those by flags.
 */
using System;
using System.Collections;
using System.Data;

using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Internal;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	/// <summary>
	/// Summary description for DxDataReportItem.
	/// </summary>
    internal class DxDataReportItem
    {
		#region private fields

		protected DxDataReport m_report;
		protected ArrayList m_rows;
		protected bool m_isSelected;
		/// <summary>
		/// Built lazily by GetSummary and not rebuilt afterwards, so changes to rows or report
		/// columns after the first call don't show up.
		/// </summary>
		protected Hashtable m_summary;

		#endregion private fields

		#region constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public DxDataReportItem( DxDataReport report, ArrayList rows, bool isSelected )
		{
			m_report = report;
			m_rows = rows;
			m_isSelected = isSelected;
		}
		
		#endregion constructors

		#region public methods

		public virtual IDxColumns FindColumns( PropertyFlags flags )
		{
			IDxColumns foundCols = Columns;
			IDxColumns cols = new DxColumns(foundCols.Count);
			foreach( IDxColumn col in foundCols )
			{
				// Every requested flag must be set: asking for A|B skips a column that carries
				// only A.
				if ( flags == ( col.Flags & flags ) )
				{
					cols.Add( col );
				}
			}
			return cols;
		}

		public virtual Hashtable GetSummary()
		{
			if ( null == m_summary )
			{
				DxDataReport report = m_report;
				if ( null != report )
				{
					IDxColumns cols = report.Columns;
					if ( null != cols )
					{
						m_summary = new Hashtable( cols.Count );
						foreach( IDxColumn col in cols )
						{
							if ( ( col.Flags & PropertyFlags.ReportOnly ) == 0 )
							{
								object val = DxDataReport.GetCommonValueOrVaries( m_rows, col.ColumnName );
								// Columns for which the helper returns null stay out of the
								// summary, and so out of Columns.
								if ( null != val )
								{
									m_summary[col.ColumnName] = val;
								}
							}
						}
					}
				}
			}
			return m_summary;
		}

		#endregion public methods

		#region public properties

		public virtual bool IsSelected 
		{ 
			get {return m_isSelected;}
			set {m_isSelected = value;}
		}

		public virtual DataRow[] Rows
		{
			get 
			{
				// Returns a copy, so replacing array entries doesn't change the item's row list.
				DataRow [] rows = new DataRow [m_rows.Count];
				m_rows.CopyTo( rows );
				return rows;
			}
		}

		public virtual int RowCount
		{
			get { return m_rows.Count; }
		}

		public virtual IDxColumns Columns
		{
			get 
			{
				// Null when there is no report or the summary couldn't be built.
				if ( null == m_report ) { return null; }
				Hashtable sum = GetSummary();
				if ( null == sum ) { return null; }
				IDxColumns cols = new DxColumns(sum.Count);
				foreach( IDxColumn col in m_report.Columns )
				{
					if ( sum.Contains( col.ColumnName ) )
					{
						cols.Add( col );
					}
				}
				return cols;
			}
		}

		#endregion public properties
	};
}
