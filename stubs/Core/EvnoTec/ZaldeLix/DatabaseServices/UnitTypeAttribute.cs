// Stand-in for the host's drawing database: marks a property with the kind of quantity its value
// is.
using System;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
    public sealed class UnitTypeAttribute : Attribute
    {
        public UnitTypeAttribute(UnitType unitType)
        {
            UnitType = unitType;
        }

        public UnitType UnitType { get; }
    }
}
