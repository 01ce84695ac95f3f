using System;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Internal;
using System.Data;
using System.Collections;

namespace EvnoTec.ZaldeLix.DataExtraction 
{
	///////////////////////////////////////////////////////////////////////////
	//
	// Class:    	DataExtraction.DxBlockDataReport 
	//
	// Description:	This class represens all columns of data being output for 
	//				DxBlockDataReportItem.
	//
	///////////////////////////////////////////////////////////////////////////
	class DxBlockDataReport : DxDataReport
	{
		//
		///////////////////////////////////////////////////////////////////////
		//
		//Enum:	ReportMode
		//
		//Description:	Different report mode, defined by the D.C. UI.
		//
		///////////////////////////////////////////////////////////////////////
		//
		public enum ReportMode
		{
			None = 0,
			SelectAttributesPane,
			FinalizeOutputPane
		}

		protected ReportMode m_mode;


		/// <summary>
		/// The mode starts as None, so no row hasher is set until Mode is first assigned a
		/// different value.
		/// </summary>
		public DxBlockDataReport(DrawingDataSet dds) : base(dds)
		{
		}
		

		///////////////////////////////////////////////////////////////////////
		//
		//Property:	BlockItems
		//
		//Description:	Returns the array of selectable Block items
		//
		///////////////////////////////////////////////////////////////////////
		//
		public virtual DxBlockDataReportItem[] BlockItems 
		{
			// Returns a copy, so callers can reorder or replace entries without touching m_items.
			get 
			{
				DxBlockDataReportItem[] items = 
					new DxBlockDataReportItem[m_items.Count];
				m_items.CopyTo(items);
				return items;
			}
		}

		public ReportMode Mode
		{
			get
			{
				return m_mode;
			}

			set 
			{
				// Assigning the current mode again is a no-op, so the row hasher is rebuilt only
				// on a real change.
				if (m_mode != value)
				{
					m_mode = value;

					// In the attribute pane rows are compared by block name alone, so all
					// references to one block fall into a single item.
					if (value == ReportMode.SelectAttributesPane)
					{
						ArrayList l = new ArrayList(1);
						l.Add("AcDxPropName_BlockName");
						RowHasher = new RowValueComparer(l);
					}
					else if (value == ReportMode.FinalizeOutputPane)
					{
						// Result columns
						IDxColumns c = FindColumns(
							PropertyFlags.UIEnabled | PropertyFlags.Extract);
						// In the output pane rows are compared by every extracted, UI-enabled
						// column that is not report-only, so rows differing in any such value stay
						// apart.
						ArrayList lc = new ArrayList(c.Count);

						foreach (IDxColumn col in c)
						{
							if ((col.Flags & PropertyFlags.ReportOnly) == 0)
							{
								lc.Add(col.ColumnName);
							}
						}

						RowHasher = new RowValueComparer(lc);
					} 
					else 
					{
						// With no hasher, rows are not merged by value.
						RowHasher = null;
					}
				}
			}
		}
	

		///////////////////////////////////////////////////////////////////////
		//
		//Function:	BuildBlockNameFilter
		//
		//Description:	Builds a block name filter from the block names of the
		//				currently selected block items.
		//
		//Return:		void
		//
		///////////////////////////////////////////////////////////////////////
		//
		public virtual void BuildBlockNameFilter()
		{
			int i;
			string bname;

			// find the name column
			IDxColumn nc = this.GetBlockNameColumn();
			// Without a block name column the existing filter is left unchanged.
			if (nc != null) 
			{
				DxValueListFilter filter = 
					new DxValueListFilter(m_items.Count);

				// for each selected block item, collect the block names
				// of its rows.
				foreach (DxBlockDataReportItem item in m_items)
				{
					// Only selected items add names; a name seen in several rows is added once per
					// row, so the filter may hold duplicates.
					if (item.IsSelected) 
					{
						DataRow [] rows = item.Rows;

						// scan all rows grabbing blockname
						for (i = 0; i < rows.Length; i++)
						{
							bname = rows[i][nc.ColumnName] as string;
							// Null, non-string and empty names are skipped, so such rows never
							// widen the filter.
							if (bname != null && bname.Length > 0)
								filter.Add(bname);
						}
					}
				}
				// The filter replaces any previous one even when nothing is selected, leaving a
				// filter with no names.
				nc.ValueFilter = filter;
			}
		}
		

		///////////////////////////////////////////////////////////////////////
		//
		//Function:	FindAttributeColumns 
		//
		//Description:	Gets qualified columns from its base class, 
		//				excluding SmartBlock columns.
		//
		//Arguments:	IN  PropertyFlags	The flags for extraction.
		//
		//Return:		IDxColumns			The corresponding columns.
		//
		///////////////////////////////////////////////////////////////////////
		//
		public IDxColumns FindAttributeColumns(PropertyFlags flags)
		{
			// Only this method checks for a null result from FindColumns; the other column finders
			// use it directly.
			IDxColumns originalColumns = FindColumns(flags);
			if (null == originalColumns)
			{
				return null;
			}
			IDxColumns pColumns = new DxColumns(originalColumns.Count);

			foreach (IDxColumn pColumn in originalColumns)
			{
				// Keeps columns declared on attribute references; report-only columns are always
				// dropped.
				if (
					(pColumn.Flags & PropertyFlags.ReportOnly) == 0 
					&& pColumn.DeclaringType == typeof(AttributeReference))
				{
					pColumns.Add(pColumn);
				}
			}

			return pColumns;
		}


		///////////////////////////////////////////////////////////////////////
		//
		//Function:	FindSmartBlockColumns 
		//
		//Description:	Gets qualified columns from its base class, 
		//				including only SmartBlock columns.
		//
		//Arguments:	IN  PropertyFlags	The flags for extraction.
		//
		//Return:		IDxColumns			The corresponding columns.
		//
		///////////////////////////////////////////////////////////////////////
		//
		public IDxColumns FindSmartBlockColumns(PropertyFlags flags)
		{
			IDxColumns originalColumns = FindColumns(flags);
			IDxColumns pColumns = new DxColumns(originalColumns.Count);

			foreach (IDxColumn pColumn in originalColumns)
			{
				// A column must pass all three tests: not report-only, declared on block
				// references, and read by the dynamic block property extractor.
				if (
					(pColumn.Flags & PropertyFlags.ReportOnly) == 0 
					&& pColumn.DeclaringType == typeof(BlockReference) 
					&& pColumn.ExtractorName == 
					"AcDxPropName_DynamicBlockProperties")
				{
					pColumns.Add(pColumn);
				}
			}

			return pColumns;
		}


		///////////////////////////////////////////////////////////////////////
		//
		//Function:	GetBlockAliasColumn
		//
		//Description:	Get the Block Alias column in the Columns collection 
		//
		///////////////////////////////////////////////////////////////////////
		//
		public IDxColumn GetBlockAliasColumn()
		{
			if (null != Columns && 
				Columns.Contains("AcDxPropName_BlockAlias"))
			{
				return Columns["AcDxPropName_BlockAlias"];
			}
			return null;
		}


		///////////////////////////////////////////////////////////////////////
		//
		//Function:	GetBlockNameColumn
		//
		//Description:	Get the Block Name column in the Columns collection 
		//
		///////////////////////////////////////////////////////////////////////
		//
		public IDxColumn GetBlockNameColumn()
		{
			if (null != Columns && 
				Columns.Contains("AcDxPropName_BlockName"))
			{
				return Columns["AcDxPropName_BlockName"];
			}
			return null;
		}


		///////////////////////////////////////////////////////////////////////
		//
		//Function:	GetNonAttributeColumns 
		//
		//Description:	Gets qualified columns from its base class, 
		//				excluding attribute columns.
		//
		//Arguments:	IN  PropertyFlags	The flags for extraction.
		//
		//Return:		IDxColumns			The corresponding columns.
		//
		///////////////////////////////////////////////////////////////////////
		//
		public IDxColumns GetNonAttributeColumns(PropertyFlags flags)
		{
			IDxColumns originalColumns = FindColumns(flags);
			IDxColumns pColumns = new DxColumns(originalColumns.Count);

			foreach (IDxColumn pColumn in originalColumns)
			{
				// The complement of FindAttributeColumns for the same flags, apart from
				// report-only columns, which both drop.
				if (
					(pColumn.Flags & PropertyFlags.ReportOnly) == 0 
					&& pColumn.DeclaringType !=
					typeof(AttributeReference))
				{
					pColumns.Add(pColumn);
				}
			}
			return pColumns;
		}


		///////////////////////////////////////////////////////////////////////
		//
		//Function:	CreateReportItem 
		//
		//Description:	Creates one corresponding DxBlockDataReportItem
		//               
		//Arguments:	ArrayList			The result DataRows to be grouped
		//				bool				If the Report Item is selected
		//
		//Return:		DxDataReportItem	The created report item
		//
		///////////////////////////////////////////////////////////////////////
		//
		protected override DxDataReportItem CreateReportItem(
			ArrayList rows, bool isSelected)
		{
			return new DxBlockDataReportItem(this, rows, isSelected);
		}

		/////////////////////////////////////////////////////////////////////
		//
		//Function:	InitializeSelections
		//
		//Description:	Initializes selection for each data report item object
		//              
		//Arguments:    none
		//
		///////////////////////////////////////////////////////////////////////
		//
		public override void InitializeSelections()
		{
			// Only the attribute pane derives selection from the block name filter; other modes
			// keep the base rule.
			if (Mode != ReportMode.SelectAttributesPane)
			{
				base.InitializeSelections();
			}
			else
			{		
				// An item is selected when the block name of its first row 
				// passes the filter of the 'BlockName' column.
				IDxColumn nc = this.GetBlockNameColumn();
				DxDataReportItem[] items = Items;
				for (int i = 0; i < items.Length; ++i)
				{
					DxDataReportItem item = items[i];
					
					// The first row stands for the whole item, since in this mode all its rows
					// share one block name; each item must hold at least one row.
					DataRow r = item.Rows[0];
					// With no filter set every item is selected.
					item.IsSelected = nc.ValueFilter == null 
						|| nc.ValueFilter.IsOk(r[nc.ColumnName]);
				}
			}
		}
	}
}
