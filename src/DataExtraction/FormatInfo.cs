using System;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	/// <summary>
	/// How a report column's values are shown: a field format code such as "%lu2" (linear units,
	/// decimal), "%lu6" (linear units, the drawing's format) or "%au5" (angular units, the
	/// drawing's format), with the data type and unit type of the values. An empty format shows
	/// values as they are.
	/// </summary>
	[Serializable]
	public class FormatInfo
	{
		private string m_format;
		private DataType m_dataType;
		private UnitType m_unitType;

		public FormatInfo()
		{
			m_format = "";
			m_dataType = DataType.Unknown;
			m_unitType = UnitType.Unitless;
		}

		public string Format
		{
			get { return m_format; }
			set { m_format = value ?? ""; }
		}

		public DataType DataType
		{
			get { return m_dataType; }
			set { m_dataType = value; }
		}

		public UnitType UnitType
		{
			get { return m_unitType; }
			set { m_unitType = value; }
		}

		public FormatInfo Clone()
		{
			return (FormatInfo)MemberwiseClone();
		}
	}
}
