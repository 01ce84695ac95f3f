/*
 * Holds one property value extracted at run time with its name, display name, declaring type,
 * flags and the extractor that produced it. NewColumn turns the property into a report column that
 * carries the same flags and, when a float-type flag is set, a DxRealFormatter for that kind of
 * number. Name and display name can be changed later; the other parts are fixed at construction.
 */
using System;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	using EvnoTec.ZaldeLix.Internal;
	using EvnoTec.ZaldeLix.Runtime;
	using EvnoTec.ZaldeLix.Colors;
	using EvnoTec.ZaldeLix.DatabaseServices;

	/// <summary>
	/// DxProperty is a standalone runtime property.
	/// </summary>
	internal class DxProperty
		:IDxProperty
	{
		#region private fields

		private PropertyFlags m_flags;
		private string m_name;
		private string m_displayName;
		private Type m_declaringType;
		private object m_value;
		/// <summary>
		/// Kept so a column or caller can get back to the extractor that created this property.
		/// </summary>
		private IDxPropertyExtractor m_extractor;
		#endregion private fields

		#region constructors

		/// <summary>
		/// Creates a new property
		/// </summary>
		internal DxProperty(
			string name,
			string displayName,
			IDxPropertyExtractor extractor,
			Type declaringType,
			PropertyFlags flags,
			object propValue)
		{
			m_name = name;
			m_displayName = displayName;
			m_extractor = extractor;
			m_declaringType = declaringType;
			m_flags = flags;
			m_value = propValue;
		}

		#endregion constructors

		#region public methods

		/// <summary>
		/// IDxProperty implementation
		/// </summary>
		public virtual IDxColumn NewColumn()
		{
			DxColumn ret = new DxColumn(this);
			ret.Flags = m_flags;


			// Checked in the order distance, angle, scale factor, so with several float-type flags
			// set the first match wins; with none set the column gets no formatter here.
			if ( ( ret.Flags & PropertyFlags.FloatTypeDistance ) != 0 )
			{
				ret.ValueFormatter = new DxRealFormatter(
					FloatType.Distance, -1);
			}
			else if ( ( ret.Flags & PropertyFlags.FloatTypeAngle ) != 0 )
			{
				ret.ValueFormatter = new DxRealFormatter(
					FloatType.Angle, -1);
			}
			else if ( ( ret.Flags & PropertyFlags.FloatTypeScaleFactor) != 0 )
			{
				ret.ValueFormatter = new DxRealFormatter(
					FloatType.ScaleFactor, 2);
			}

			return ret;
		}

		#endregion public methods

		#region public properties

		/// <summary>
		/// IDxProperty.Name implementation
		/// </summary>
		public virtual string Name
		{
			get { return m_name; }
			// Setters exist only for Name and DisplayName; flags, type, extractor and value stay
			// as constructed.
			set { m_name = value; }
		}

		/// <summary>
		/// IDxProperty.DisplayName implementation
		/// </summary>
		public virtual string DisplayName
		{
			get { return m_displayName; }
			set { m_displayName = value; }
		}

		/// <summary>
		/// IDxProperty.Extractor implementation
		/// </summary>
		public virtual IDxPropertyExtractor Extractor
		{
			get { return m_extractor; }
		}

		/// <summary>
		/// IDxProperty.DeclaringType implementation
		/// </summary>
		public virtual Type DeclaringType
		{
			get { return m_declaringType; }
		}

		public virtual object Value
		{
			// The value captured at construction; it is not read again from the extractor.
			get { return m_value; }
		}

		#endregion public properties
	}
}
