/*
 * Save formats named by release and kind, with explicit int codes that are not contiguous and
 * Unknown = -1 as the only negative one. Casting an arbitrary int can therefore produce an unnamed
 * value, so check it with Enum.IsDefined first.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public enum DocumentSaveFormat
    {
        
        Unknown = -1,
        R12Dxf = 1,
        R13Dwg = 4,
        R13Dxf = 5,
        R14Dwg = 8,
        R14Dxf = 9,
        R2000Dwg = 12,
        R2000Dxf = 13,
        R2000Template = 14,
        R2000Standard = 15,
        R2000Xml = 16,
        R2004Dwg = 24,
        R2004Dxf = 25,
        R2004Template = 26,
        R2004Standard = 27,
        R2007Dwg = 36,
        R2007Dxf = 37,
        R2007Template = 38,
        R2007Standard = 39,
        R2010Dwg = 48,
        R2010Dxf = 49,
        R2010Template = 50,
        R2010Standard = 51,
        R2013Dwg = 60,
        R2013Dxf = 61,
        R2013Template = 62,
        R2013Standard = 63,
        R2018Dwg = 64,
        R2018Dxf = 65,
        R2018Template = 66,
        R2018Standard = 67,
        /// <summary>
        /// Native equals R2018Dwg (64), so the two compare equal and ToString of 64 may print
        /// either name.
        /// </summary>
        Native = 64
    }
}
