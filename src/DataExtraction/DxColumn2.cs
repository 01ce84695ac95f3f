using System;
using System.Runtime.Serialization;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	/// <summary>
	/// One column of a report: the raw data column it shows (GlobalName), its caption, and what
	/// the report does with it (formula, filter, format, subtotal, how identical rows combine).
	/// </summary>
	[Serializable]
	public class DxColumn2 : IDxColumn2, ISerializable
	{
		private string m_globalName;
		private string m_displayName;
		private string m_formula;
		private string m_displayedFormula;
		private string m_filter;
		private FormatInfo m_formatInfo;
		private FormatInfo m_originalFormatInfo;
		private DxSubTotalMode m_subTotalMode;
		private DxColumnFlags m_flags;
		private DxCombineMode m_combineMode;

		[field: NonSerialized]
		internal event CombineModeChangingEventHandler CombineModeChanging;

		[field: NonSerialized]
		internal event CombineModeChangedEventHandler CombineModeChanged;

		public DxColumn2()
		{
			m_globalName = "";
			m_displayName = "";
			m_formula = "";
			m_displayedFormula = "";
			m_filter = "";
			m_originalFormatInfo = new FormatInfo();
			m_subTotalMode = DxSubTotalMode.None;
			m_flags = DxColumnFlags.None;
			m_combineMode = DxCombineMode.Separate;
		}

		protected DxColumn2(SerializationInfo info, StreamingContext context)
		{
			m_globalName = SerializationUtil.GetString("GlobalName", info);
			m_displayName = SerializationUtil.GetString("DisplayName", info);
			m_formula = SerializationUtil.GetString("Formula", info);
			m_displayedFormula = SerializationUtil.GetString("DisplayedFormula", info);
			m_filter = SerializationUtil.GetString("Filter", info);
			m_formatInfo = SerializationUtil.GetFormatInfo("FormatInfo", info);
			m_originalFormatInfo = SerializationUtil.GetFormatInfo("OriginalFormatInfo", info) ?? new FormatInfo();
			m_subTotalMode = (DxSubTotalMode)SerializationUtil.GetInt32("SubTotalMode", info);
			m_flags = SerializationUtil.GetColumnFlags("Flags", info);
			m_combineMode = (DxCombineMode)SerializationUtil.GetInt32("CombineMode", info);
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("GlobalName", m_globalName);
			info.AddValue("DisplayName", m_displayName);
			info.AddValue("Formula", m_formula);
			info.AddValue("DisplayedFormula", m_displayedFormula);
			info.AddValue("Filter", m_filter);
			info.AddValue("FormatInfo", m_formatInfo);
			info.AddValue("OriginalFormatInfo", m_originalFormatInfo);
			info.AddValue("SubTotalMode", (int)m_subTotalMode);
			info.AddValue("Flags", m_flags);
			info.AddValue("CombineMode", (int)m_combineMode);
		}

		/// <summary>
		/// A copy with its own format information and no event handlers.
		/// </summary>
		public virtual object CreateCopy()
		{
			DxColumn2 copy = (DxColumn2)MemberwiseClone();
			copy.CombineModeChanging = null;
			copy.CombineModeChanged = null;
			copy.m_formatInfo = m_formatInfo == null ? null : m_formatInfo.Clone();
			copy.m_originalFormatInfo = m_originalFormatInfo.Clone();
			return copy;
		}

		/// <summary>
		/// The name of the raw data column the report column shows.
		/// </summary>
		public virtual string GlobalName
		{
			get { return m_globalName; }
			set { m_globalName = value; }
		}

		public virtual string DisplayName
		{
			get { return m_displayName; }
			set { m_displayName = value; }
		}

		/// <summary>
		/// For a formula column, the expression over the other columns' global names.
		/// </summary>
		public virtual string Formula
		{
			get { return m_formula; }
			set { m_formula = value; }
		}

		/// <summary>
		/// The formula as the user sees it (with display names).
		/// </summary>
		public virtual string DisplayedFormula
		{
			get { return m_displayedFormula; }
			set { m_displayedFormula = value; }
		}

		/// <summary>
		/// The column's part of the report's row filter, a DataView filter expression.
		/// </summary>
		public virtual string Filter
		{
			get { return m_filter; }
			set { m_filter = value; }
		}

		/// <summary>
		/// The format the column is shown in: the one set, else the one the column's data gave.
		/// </summary>
		public virtual FormatInfo FormatInfo
		{
			get { return m_formatInfo ?? m_originalFormatInfo; }
			set { m_formatInfo = value; }
		}

		/// <summary>
		/// The format the column's data gave it when the report was filled.
		/// </summary>
		public virtual FormatInfo OriginalFormatInfo
		{
			get { return m_originalFormatInfo; }
			set { m_originalFormatInfo = value ?? new FormatInfo(); }
		}

		public virtual DxSubTotalMode SubTotalMode
		{
			get { return m_subTotalMode; }
			set { m_subTotalMode = value; }
		}

		public virtual DxColumnFlags Flags
		{
			get { return m_flags; }
			set { m_flags = value; }
		}

		/// <summary>
		/// Changing it first raises CombineModeChanging, whose handlers may cancel the change, then
		/// CombineModeChanged.
		/// </summary>
		public virtual DxCombineMode CombineMode
		{
			get { return m_combineMode; }
			set
			{
				if (value == m_combineMode)
				{
					return;
				}
				DxCombineMode oldMode = m_combineMode;
				CombineModeChangingEventHandler changing = CombineModeChanging;
				if (changing != null)
				{
					CombineModeChangingEventArgs args = new CombineModeChangingEventArgs(oldMode, value);
					changing(this, args);
					if (args.Cancel)
					{
						return;
					}
				}
				m_combineMode = value;
				CombineModeChangedEventHandler changed = CombineModeChanged;
				if (changed != null)
				{
					changed(this, new CombineModeChangedEventArgs(oldMode, value));
				}
			}
		}
	}
}
