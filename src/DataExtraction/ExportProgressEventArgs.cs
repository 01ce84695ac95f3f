using System;

namespace EvnoTec.ZaldeLix.DataExtraction 
{
	//
	///////////////////////////////////////////////////////////////////////////
	//
	// Class:    	DataExtraction.ExportProgressEventArgs
	//
	// Description:	Provides an interface for monitoring the export progress
	//               of each Drawing File.
	//
	///////////////////////////////////////////////////////////////////////////
	//
	internal class ExportProgressEventArgs : EventArgs
	{
		public string FileName; // Current Export File name.
		public ExportProgressEventType EventType; // Export Event Type.
		/// <summary>
		/// Set by a handler to ask that the export stop; it starts as false.
		/// </summary>
		public bool CancelExport; // User's choose (by UI) to Cancel the Export.


		public ExportProgressEventArgs(
			string filename, ExportProgressEventType eventtype)
		{
			FileName = filename;
			EventType = eventtype;
		}

	}
}
