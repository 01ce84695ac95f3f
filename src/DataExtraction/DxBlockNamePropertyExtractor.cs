/*
 * Reports the name of a block reference's block definition for both AcDxPropName_BlockName and
 * AcDxPropName_BlockAlias, with any text up to the last '|' dropped. The name is looked up once
 * per bound object, cached in m_btrName and cleared by DoneExtract, so every property requested in
 * one pass reuses the same lookup.
 */
using System;
using System.Runtime.Serialization;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	[Serializable]
	internal class DxBlockNamePropertyExtractor : DxGeneralPropertyExtractor, ISerializable
	{
		protected string m_btrName;

		public DxBlockNamePropertyExtractor(string name, Type declaringType, string methodInfoName)
			: base(name, declaringType, methodInfoName)
		{
		}

		public DxBlockNamePropertyExtractor(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public override void DoneExtract()
		{
			m_btrName = null;
			base.DoneExtract();
		}

		public override IDxProperty GetDxProperty(string globalPropName)
		{
			// Only BlockName is marked Selected | Extract; BlockAlias and any other name get the
			// default flags, though both carry the same value.
			PropertyFlags flags = ((!(globalPropName == "AcDxPropName_BlockName")) ? DefaultPropertyExtractors.DefaultPropertyFlags : (PropertyFlags.Selected | PropertyFlags.Extract));
			return new DxProperty(globalPropName, DisplayName, this, m_declaringType, flags, BtrName());
		}

		public override string[] GetDxPropertyNames()
		{
			return new string[2]
			{
				"AcDxPropName_BlockName",
				"AcDxPropName_BlockAlias"
			};
		}

		protected string BtrName()
		{
			if (null == m_object)
			{
				return null;
			}
			if (m_btrName == null)
			{
				ReadOnlyTransaction readOnlyTransaction = new ReadOnlyTransaction(m_object.Database);
				// Exact type match, so a subclass of BlockReference yields null here.
				if (!(m_object.GetType() == typeof(BlockReference)))
				{
					return null;
				}
				BlockReference blockReference = m_object as BlockReference;
				BlockTableRecord blockTableRecord;
				// Dynamic blocks are named after DynamicBlockTableRecord instead of the record the
				// reference points to directly.
				if (blockReference.IsDynamicBlock)
				{
					ObjectId dynamicBlockTableRecord = blockReference.DynamicBlockTableRecord;
					blockTableRecord = (readOnlyTransaction.GetObject(dynamicBlockTableRecord) as BlockTableRecord);
				}
				else
				{
					ObjectId blockTableRecord2 = blockReference.BlockTableRecord;
					blockTableRecord = (readOnlyTransaction.GetObject(blockTableRecord2) as BlockTableRecord);
				}
				// Null results are not cached, so the lookup repeats on the next call.
				if (blockTableRecord == null)
				{
					return null;
				}
				string name = blockTableRecord.Name;
				if (null == name)
				{
					return null;
				}
				// Example: in "Ref|Door" the last '|' is at 3 and the length is 8, so Substring(4,
				// 4) gives "Door"; a trailing '|' gives an empty name.
				int num = name.LastIndexOf('|');
				int length = name.Length;
				if (num >= 0)
				{
					int num2 = num + 1;
					if (num2 <= length)
					{
						m_btrName = name.Substring(num2, length - num - 1);
						return m_btrName;
					}
				}
				m_btrName = name;
			}
			return m_btrName;
		}
	}
}
