using System;



namespace EvnoTec.ZaldeLix.Internal.Calculator
{
    public struct Unit
    {
        //This is similar to AcCalUnit in ARX/cal intf.  
        //Since AcCalUnitType in cal intf is different from 
        //AcUnits, we need to devise a simplified unit structure
        //to pass the unit information from Calculator back
        //to parser.
        
        // The internal value in BU (base Unit).
        public double m_Distance;

        // The Unit Type used for conversion sake.
        public ZcCalCompoundUnit.DistanceBaseUnitType m_DistanceUnitType;
        
        /// <summary>
        /// Only the unit type is set here; m_Distance keeps its default of zero, so an init'd unit
        /// means zero inches.
        /// </summary>
        internal void init()
        { 
            m_DistanceUnitType = ZcCalCompoundUnit.DistanceBaseUnitType.zcCalDistanceInch;
        }
    }
}
