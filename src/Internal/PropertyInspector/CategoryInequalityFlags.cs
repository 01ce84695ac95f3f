/*
 * One bit per category attribute from Name to Visible; combine them with |, so that Name | Weight
 * is 0x0011.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal.PropertyInspector
{
    [Flags]
    [Wrapper("CCategoryCollectable::InequalityFlags")]
    public enum CategoryInequalityFlags
    {
        Name = 0x0001,
        Description = 0x0002,
        CategoryCommandButtons = 0x0004,
        CategoryId = 0x0008,
        Weight = 0x0010,
        Parent = 0x0020,
        Visible = 0x0040
    }
}
