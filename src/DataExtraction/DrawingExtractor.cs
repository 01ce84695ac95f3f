/*
 * Defines the contracts for pulling data out of drawings. Flag enums select what to display and
 * what to extract. Enumerator interfaces walk drawing objects, each bound to a Database and a set
 * of item types. Settings interfaces carry file lists, columns, property extractors, a row filter
 * and a sort expression. An IDxDrawingDataExtractor works from its Settings, discovers types and
 * properties under a root directory and extracts data into a DataTable, reporting through its
 * OnError and OnProgress events. IDxExtractionSettings pairs such an extractor with report and
 * output settings and with file identity fields such as size, version and timestamp.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	/// <summary>
	/// Each value is a separate bit, so options combine. For example, Block | NonBlock is 3, and
	/// adding IncludeCurrentDrawing gives 19.
	/// </summary>
	[Flags]
	public enum DisplayOptions
	{
		None = 0,
		Block = 1,
		NonBlock = 2,
		BlockWithoutAttribute = 4,
		DisplayUsedTypesOnly = 8,
		IncludeCurrentDrawing = 16
	}

	/// <summary>
	/// Each member is its own bit up to 512, so a combination such as Nested | Xref |
	/// ModelSpaceOnly is stored as 1 + 2 + 8 = 11.
	/// </summary>
	[Flags]
	public enum ExtractFlags
	{
		None = 0,
		Nested = 1,       // nested blocks
		Xref = 2,         // xref
		XrefDependent = 4,
		ModelSpaceOnly = 8,
		ExtractBlockOnly = 16,	// extract block only
		ExtractLayoutComponentsOnly = 32,
		ChildEntityOnly = 64,
		IncludeModelInternals = 128,
		AllSubBlockRef = 256,
		IncludePaperSpace = 512
	}

	public interface IDxDwgObjectEnumerators : IEnumerable
	{
		void Clear();
		void Add( IDxDwgObjectEnumerator item );
		void Remove( IDxDwgObjectEnumerator item );
		int Count { get; }
	}

	public interface IDxDwgObjectEnumerator : IEnumerator
	{
		Database Database { get; set; }
		Type[] ItemTypes { get; }
	}

	public interface IDxDrawingDataExtractorSettings
	{
		IDxFileList DrawingList { get; set; }
		List<IDxTypeDescriptor> SelectedTypesAndProperties { get; set; }
		void SetSelectedTypesAndProperties( List<IDxTypeDescriptor> discoveredTypesAndProps, List<string> selectedTypeNames, List<string> selectedPropertyNames );
		ExtractFlags ExtractFlags { get; set; }
		List<Handle> SelectedObjects { get; set; }

		Hashtable BlockToImageMap { get; }

	}

	public interface IDxExtractSettings
	{
		IDxDwgObjectEnumerators DwgObjectEnumerators { get; set; }
		IDxDrawingList Drawings { get; set; }
		IDxColumns Columns			{ get; set; }
		IDxPropertyExtractors Extractors { get; set; }
		ExtractFlags ExtractFlags { get; set; }
		IDxFilter RowFilter { get; set; }
		string SortExpression { get; set; }
		DataTable TrackingTable { get; set; }
	}

	public interface IDxDrawingDataExtractor
	{
		event DxErrorHandler OnError;
		event DxProgressHandler OnProgress;
		bool DiscoverTypesAndProperties( string rootdir );
		bool ExtractData( string rootdir );
		IDxDrawingDataExtractorSettings Settings { get; set; }
		List<IDxTypeDescriptor> DiscoveredTypesAndProperties { get; }
		DataTable ExtractedData { get; }
	}

	public interface IDxExtractionSettings
	{
		string Filename { get; }
		Version Version { get; }
		DateTime Timestamp { get; }
		long Filesize { get; }
		IDxDrawingDataExtractor DrawingDataExtractor { get; }
		IDxReport Report { get; set; }
		IDxOutputSettings OutputSettings { get; set; }
		WizardSettings WizardSettings { get; }
	}
}
