/*
 * Holds the fixed names that extractors use for columns, property categories, drawing properties,
 * and dotted sub-property and prefix names. They are public instance fields, not constants, so an
 * instance has to be created to read them.
 */
using System;

namespace EvnoTec.ZaldeLix.DataExtraction
{
    /// <summary>
    /// Common names for extractors.
    /// </summary>
    public class DxNames
    {
        /// <summary>
        /// The column name and the layer property name below both hold "Layer".
        /// </summary>
        public String LayerPropertyColumnName = "Layer";

        public String AttributeCategoryName = "Attribute";
        public String ColorPropertyName = "Color";
        public String LayerPropertyName = "Layer";
        public String LinetypePropertyName = "Linetype";
        public String LineweightPropertyName = "LineWeight";
        public String PlotstylePropertyName = "PlotStyleName";
        public String PositionXSubPropertyName = "Position.X";
        public String PositionYSubPropertyName = "Position.Y";
        public String PositionZSubPropertyName = "Position.Z";

        public String RotationPropertyName = "Rotation";
        public String ScaleFactorsXSubPropertyName = "ScaleFactors.X";
        public String ScaleFactorsYSubPropertyName = "ScaleFactors.Y";
        public String ScaleFactorsZSubPropertyName = "ScaleFactors.Z";

        /// <summary>
        /// Each of these prefixes ends in a dot, like the dotted Position and ScaleFactors names
        /// above.
        /// </summary>
        public String BlockReferenceAttributePrefixName = "BlockReferenceAttribute.";
        public String DynamicBlockReferenceAttributePrefixName = "BlockReferenceDynamicProperty.";
        public String MLeaderAttributePrefixName = "MLeaderAttribute.";
    }
}
