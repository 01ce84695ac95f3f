// Stand-in for the host's drawing database: a dynamic property as a dynamic block defines it: its
// name, kind, default value and whether references show it. The host keeps these in the block
// definition.
using System;
using System.Globalization;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    internal sealed class DynamicPropertyDefinition
    {
        public string Name = "";
        public string Description = "";
        public DynamicBlockReferencePropertyUnitsType UnitsType;
        public string DefaultValue = "";
        public bool Show = true;
        public bool ReadOnly;

        /// <summary>
        /// The value the text stands for: a double for the numeric kinds (angles in radians, the
        /// text in radians too), the text for the others; text that is no number throws.
        /// </summary>
        public object Parse(string text)
        {
            if (UnitsType == DynamicBlockReferencePropertyUnitsType.Undefined)
            {
                return text ?? "";
            }
            double value;
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                throw new Runtime.Exception(ErrorStatus.InvalidInput, "\"" + text + "\" is not a number");
            }
            return value;
        }
    }
}
