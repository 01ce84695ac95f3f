/*
 * Describes one output column of a data extraction: the column name, display name and alias, the
 * extractor that supplies it, its declaring type, an optional value filter and formatter, and
 * flags. Instances are built from explicit values, from an IDxProperty, or by the ISerializable
 * constructor, which reads back the same keys GetObjectData writes. The alias follows the display
 * name until it gets a value of its own. The Flags setter forces report-only handling on a column
 * with a null extractor name, and NewCountColumn builds such a column for a quantity count.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	[Serializable]
	internal class DxColumn : IDxColumn, ISerializable
	{
		#region attr_member SerializableDxColumnImpl::m_displayName
		private string m_displayName;
		#endregion
		#region attr_member SerializableDxColumnImpl::sszAlias
		private string m_displayNameAlias;
		#endregion
		#region attr_member SerializableDxColumnImpl::sszName
		private string m_columnName;
		#endregion
		#region attr_member SerializableDxColumnImpl::extractorName
		private string m_extractorName;
		#endregion
		#region attr_member SerializableDxColumnImpl::m_declaringType
		private Type m_declaringType;
		#endregion
		#region attr_member SerializableDxColumnImpl::pValueFilter
		private IDxFilter m_valueFilter;
		#endregion
		#region attr_member SerializableDxColumnImpl::flags
		private PropertyFlags m_flags;
		#endregion
		private IDxValueFormatter m_valueFormatter;

		public DxColumn(string name, string displayName, string displayNameAlias, string extractorName, Type declaringType)
		{
			// The string fields must be non-null before DisplayName is set, because its setter
			// reads m_displayNameAlias.Length; every constructor clears them first for that
			// reason.
			m_displayName = "";
			m_displayNameAlias = "";
			m_columnName = "";
			m_extractorName = "";
			// DisplayName is set first, so the empty alias briefly copies it; the next line then
			// sets the alias to the given value, even an empty one.
			this.DisplayName = displayName;
			this.DisplayNameAlias = displayNameAlias;
			m_columnName = name;
			m_extractorName = extractorName;
			m_declaringType = declaringType;		
		}

		public DxColumn(IDxProperty prop)
		{
			m_displayName = "";
			m_displayNameAlias = "";
			m_columnName = "";
			m_extractorName = "";
			// A null property leaves every string empty and the declaring type null.
			if(null != prop)
			{
				this.DisplayName = prop.DisplayName;
				// The alias starts as the property's display name as well.
				this.DisplayNameAlias = prop.DisplayName;
				m_columnName = prop.Name;
				m_extractorName = prop.Extractor.Name;
				m_declaringType = prop.DeclaringType;
			}
		}

		protected DxColumn(SerializationInfo info, StreamingContext context)
		{
			m_displayName = "";
			m_displayNameAlias = "";
			m_columnName = "";
			m_extractorName = "";
			this.DisplayName = SerializationUtil.GetString("displayName", info);
			this.DisplayNameAlias = SerializationUtil.GetString("displayNameAlias", info);
			m_columnName = SerializationUtil.GetString("columnName", info);
			m_extractorName = SerializationUtil.GetString("extractorName", info);
			m_declaringType = SerializationUtil.GetValue("declaringType", typeof(Type), info) as Type;
			m_valueFilter = SerializationUtil.GetValue("valueFilter", typeof(IDxFilter), info) as IDxFilter;
			m_valueFormatter = SerializationUtil.GetValue("formatter", typeof(IDxValueFormatter), info) as IDxValueFormatter;
			// Flags are written as PropertyFlags and read back as an Int32, then cast.
			m_flags = (PropertyFlags)SerializationUtil.GetInt32("flags", info);
		}

		protected DxColumn()
		{
			string tmp = "";
			m_displayName = tmp;
			m_displayNameAlias = tmp;
			m_columnName = tmp;
			m_extractorName = tmp;
		}
		

		#region IDxColumn Members

		public virtual string DisplayName
		{
			get { return m_displayName;}
			// The alias tracks the display name only while it is empty: with alias "", setting
			// "Qty" makes the alias "Qty", but setting "Count" afterwards leaves it at "Qty".
			set
			{
				m_displayName = value;
				if(0 == m_displayNameAlias.Length)
				{
					m_displayNameAlias = m_displayName;
				}
			}
		}

		public virtual string DisplayNameAlias
		{
			get { return m_displayNameAlias;}
			set { m_displayNameAlias = value;}
		}

		public virtual string ColumnName
		{
			get { return m_columnName;}
			set { m_columnName = value;}
		}

		public virtual string ExtractorName
		{
			get { return m_extractorName;}
			set { m_extractorName = value;}
		}

		public virtual Type DeclaringType
		{
			get { return m_declaringType;}
		}
		public virtual IDxFilter ValueFilter
		{
			get { return m_valueFilter;}
			set {m_valueFilter = value;}
		}
		public virtual PropertyFlags Flags
		{
			get { return m_flags;}
			set 
			{
				// A null extractor name makes the column report-only: Changed is cleared and
				// ReportOnly set, so Changed|Visible becomes Visible|ReportOnly. An empty
				// extractor name is not null and keeps the value as given.
				if(null != m_extractorName)
				{
					m_flags = value;
				}
				else
				{
					m_flags = (value & ~PropertyFlags.Changed) | PropertyFlags.ReportOnly;
				}
			}
		}

		public virtual IDxValueFormatter ValueFormatter
		{
			get { return m_valueFormatter;}
			set { m_valueFormatter = value;}
		}

		#endregion

		#region ISerializable Members

		/// <summary>
		/// Writes the keys the protected constructor reads; a null info writes nothing.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if(null != info)
			{
				info.AddValue("displayName", m_displayName);
				info.AddValue("displayNameAlias", m_displayNameAlias);
				info.AddValue("columnName", m_columnName);
				info.AddValue("extractorName", m_extractorName);
				info.AddValue("declaringType", m_declaringType);
				info.AddValue("valueFilter", m_valueFilter);
				info.AddValue("flags", m_flags);
				info.AddValue("formatter", m_valueFormatter);
			}
		}

		#endregion

		/// <summary>
		/// The count column has no declaring type and a null extractor name; its flags are assigned
		/// directly, bypassing the Flags setter, and already include ReportOnly. Its display name
		/// comes from a localized resource.
		/// </summary>
		public static DxColumn NewCountColumn()
		{
			DxColumn retVal = new DxColumn();

			retVal.m_columnName = "AcDxProp_ObjectInstanceCount";
			retVal.m_declaringType = null;
			retVal.DisplayName = LocalResources.GetString("AcDxPropName_Quantity");
			retVal.m_extractorName = null;
			retVal.m_flags = PropertyFlags.UIEnabled | PropertyFlags.Selected | PropertyFlags.Visible | PropertyFlags.ReportOnly;
			retVal.m_valueFilter = null;
			retVal.m_valueFormatter = null;

			return retVal;
		}
	}
}
