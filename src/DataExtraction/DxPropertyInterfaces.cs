using System;
using System.Collections;
using System.ComponentModel;
using EvnoTec.ZaldeLix.Colors;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.GraphicsInterface;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	/// <summary>
	/// Describes one property of a type and reads its value from an object through GetValue.
	/// </summary>
	public interface IDxPropertyDescriptor
	{
		object GetValue(Object obj);
		string GlobalName { get; }
		string DisplayName { get; set; }
		Type PropertyType { get; }
		PropertyDescriptor PropertyDescriptor { get; }
		string Category { get; }
	}

	public interface IDxProperty
	{
		/// <summary>
		/// Builds a report column from this property.
		/// </summary>
		IDxColumn NewColumn();
        string Name { get; set; }
        string DisplayName { get; set; }
        IDxPropertyExtractor Extractor { get; }
        Type DeclaringType { get; }
        object Value { get; }
	}

	public interface IDxColumn
	{
		// aka GlobalName
		string ColumnName { get; }
		// aka DisplayName
		string DisplayNameAlias { get; set; }
		// this always refers to the name displayed in the UI / report
		string DisplayName { get; set; }
		// global name of the extractor used to create the column
		string ExtractorName { get; }
		// type of the object to which this property belongs.
		Type DeclaringType { get; }
		/// <summary>
		/// PropertyFlags values, which can be combined.
		/// </summary>
		PropertyFlags Flags { get; set; }
		// value filter
		IDxFilter ValueFilter { get; set; }
		// value formatter
		IDxValueFormatter ValueFormatter { get; set; }
	}

	public interface IDxColumns : IEnumerable
	{
		void Clear();
		void Add(IDxColumn col);
		void Insert(int index, IDxColumn column);
		void Remove(IDxColumn col);
		void Remove(string name);
		IDxColumn this[string name] { get; set; }
		bool Contains(IDxColumn col);
		bool Contains(string name);
		int Count { get; }
	}

	public interface IDxColumn2
	{
		string GlobalName { get; }
		string DisplayName { get; set; }
		string Formula { get; set; }
		string Filter { get; set; }
		FormatInfo FormatInfo { get; set; }
	    FormatInfo OriginalFormatInfo { get; set; }
		DxSubTotalMode SubTotalMode { get; set; }
		DxColumnFlags Flags { get; set; }
		DxCombineMode CombineMode { get; set; }
	}

	/// <summary>
	/// The low bits give UI and extraction state; bits 256 to 1024 give the float kind and match
	/// FloatType, so the two can be cast into each other.
	/// </summary>
	[Flags]
	public enum PropertyFlags
	{
		None = 0,
		UIEnabled = 1,
		Extract = 2,	// whether to include in the extraction input
		Selected = 4,
		Visible = 8,		// whether it is visible on the UI
		ReportOnly = 16,
		Changed = 32,
		FloatTypeDistance = 256,
		FloatTypeAngle = 512,
		FloatTypeScaleFactor = 1024,
	}

	/// <summary>
	/// Holds the same values as the float bits of PropertyFlags, so a cast between them keeps the
	/// meaning.
	/// </summary>
	[Flags]
	internal enum FloatType
	{
		None = 0,
		Distance = 256,
		Angle = 512,
		ScaleFactor = 1024
	}

	public delegate void DxProgressHandler(object sender, DxProgressEventArgs ea);

	/// <summary>
	/// One extractor is reused across many objects: call InitExtract for each object, read its
	/// properties, then call DoneExtract.
	/// </summary>
	public interface IDxPropertyExtractor
	{
		// extractor name used to differentiate one extractor from another when identifying the extractor used to create an IDxProperty from another extractor.
        string Name { get; }
        Type InputType { get; }        // The type this extractor expects the input object to be
		/// <summary>
		/// Returns false when obj cannot be handled by this extractor.
		/// </summary>
		bool InitExtract(DBObject obj);
		IDxProperty GetDxProperty(string propname);
		/// <summary>
		/// Get the properties available for the dbobject passed to <see cref="InitExtract"/>. Note that the same 
		/// extractor will be used for multiple dbobject so the properties are dependent on the current dbobject.
		/// </summary>
		string[] GetDxPropertyNames();
		void DoneExtract();
	}

	public interface IDxPropertyExtractors : IEnumerable
	{
		void Clear();
		void Add(IDxPropertyExtractor extractor);
		void Remove(IDxPropertyExtractor extractor);
		void Remove(string name);
		IDxPropertyExtractor this[string name] { get; set; }
		bool Contains(IDxPropertyExtractor extractor);
		bool Contains(string name);
        /// <summary>
        /// Returns only the properties named in propnames, where the overload without it returns
        /// every property.
        /// </summary>
        IDxProperty[] GetDxProperties(DBObject dbobj, string[] propnames);
		IDxProperty[] GetDxProperties(DBObject dbobj);
        int Count { get; }
	}
}
