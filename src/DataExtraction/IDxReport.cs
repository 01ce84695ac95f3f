using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace EvnoTec.ZaldeLix.DataExtraction
{	
	/// <summary>
	/// This interface defines what is a report. The report is defined as a set of <see cref="IDxColumn2"/>,
	/// and a method to create a table containing the extracted data based on its properties, mainly the Flags property which 
	/// determines whether the column represent the result of a formula, a count or data extracted from the drawing. 
	/// </summary>
	[DefaultMember("Item")]
	public interface IDxReport 
		: IList<IDxColumn2>
	{
		/// <summary>
		/// This method causes the input table (representing the raw extracted data, from <see cref="IDxDrawingDataExtractor"/>)
		/// to be copied to the report. The IDxColumn2 setup in the report is used to populate the report appropriately 
		/// including having computed columns setup if IDxColumn2.Flags is DxColumnFlags.Formula.
		/// </summary>
		/// <param name="rawTable">The extracted data to which the settings is applied to to produce the report</param>
		DataTable CreateReport(DataTable rawTable, List<IDxTypeDescriptor> selectedTypesAndProperties);
		/// <summary>
		/// Builds the report columns from the raw table's columns.
		/// </summary>
		void PopulateDxReport(DataTable rawTable);
		/// <summary>
		/// Can be used to detect a change in the report setup.
		/// </summary>
		int Checksum { get; }
		/// <summary>
		/// When true, identical rows are merged into one, with a count kept.
		/// </summary>
		bool GroupMatchingRows { get; set; }
		string SortSpecification { get; set; }
		bool HasSubTotalRow { get;}
		DataTable RawReportData { get; }
		DataTable ReportTable { get; }
	}

	/// <summary>
	/// Unlike the other flag enums, None is 1 and not 0, so a zero value means no flag at all, not
	/// None.
	/// </summary>
	[Flags]
	public enum DxColumnFlags
	{
		None = 1,
		/// <summary>
		/// Whether the column is considered to be hidden and should not be included in the output.
		/// </summary>
		Hidden = 2,
		/// <summary>
		/// Whether this column represent a formula.
		/// </summary>
		Formula = 4,
		/// <summary>
		/// Whether this column represent a count.
		/// </summary>
		Count = 8,
		/// <summary>
		/// Columns used only internally and left out of the visible report.
		/// </summary>
		InternalUse = 16,
		ExternalLinkCol = 32
	}

	/// <summary>
	/// Sets whether matching values are kept as separate rows or summed into one.
	/// </summary>
	public enum DxCombineMode
	{
		Separate = 0,
		Sum = 1
	}

}
