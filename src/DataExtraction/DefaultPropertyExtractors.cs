/*
 * Supplies the shared default property flags and a collection view over a static sixteen-slot
 * extractor array. Each read of Extractors builds a new DxPropertyExtractors from the non-null
 * slots. The string fields are per instance and hold global property names in the same
 * AcDxPropName_ form that DxBlockNamePropertyExtractor compares against as literals.
 */
namespace EvnoTec.ZaldeLix.DataExtraction
{
	internal class DefaultPropertyExtractors
	{
		/// <summary>
		/// Set to UIEnabled | Visible by the static constructor, and used by extractors whose
		/// constructor gets no explicit flags.
		/// </summary>
		internal static PropertyFlags DefaultPropertyFlags;

		internal string Quantity = "AcDxPropName_Quantity";

		internal string BlockName = "AcDxPropName_BlockName";

		internal string BlockAlias = "AcDxPropName_BlockAlias";

		internal string BlockRotation = "AcDxPropName_BlockRotation";

		internal string BlockPositionX = "AcDxPropName_BlockPositionX";

		internal string BlockPositionY = "AcDxPropName_BlockPositionY";

		internal string BlockPositionZ = "AcDxPropName_BlockPositionZ";

		internal string BlockScaleX = "AcDxPropName_BlockScaleX";

		internal string BlockScaleY = "AcDxPropName_BlockScaleY";

		internal string BlockScaleZ = "AcDxPropName_BlockScaleZ";

		internal string BlockAttributes = "AcDxPropName_BlockAttributes";

		internal string DynamicBlockProperties = "AcDxPropName_DynamicBlockProperties";

		internal string EntityColor = "AcDxPropName_EntityColor";

		internal string EntityHyperlinks = "AcDxPropName_EntityHyperlinks";

		internal string EntityLayer = "AcDxPropName_EntityLayer";

		internal string EntityLinetype = "AcDxPropName_EntityLinetype";

		internal string EntityLineWeight = "AcDxPropName_EntityLineWeight";

		internal string EntityPlotStyleName = "AcDxPropName_EntityPlotStyleName";

		private static IDxPropertyExtractor[] m_extractorArray;

		internal static IDxPropertyExtractors Extractors
		{
			get
			{
				if (null == m_extractorArray)
				{
					return null;
				}
				int num = default(int);
				IDxPropertyExtractor[] array = default(IDxPropertyExtractor[]);
				IDxPropertyExtractor item = default(IDxPropertyExtractor);
				// Capacity counts every slot, null or not. Add drops an extractor whose Name is
				// null or empty, and when two share a name the later slot wins.
				DxPropertyExtractors dxPropertyExtractors = new DxPropertyExtractors(m_extractorArray.Length);
				array = m_extractorArray;
				num = 0;
				if (0 < array.Length)
				{
					do
					{
						item = array[num];
						if (null != item)
						{
							dxPropertyExtractors.Add(item);
						}
						num++;
					}
					while (num < array.Length);
				}
				// A new collection on each read, so adding to or removing from it leaves the
				// static array unchanged.
				return dxPropertyExtractors;
			}
		}

		static DefaultPropertyExtractors()
		{
			DefaultPropertyFlags = PropertyFlags.UIEnabled | PropertyFlags.Visible;
			m_extractorArray = new IDxPropertyExtractor[16];
		}
	}
}
