/*
 * An enum converter that treats string sources as convertible and defers every other source type
 * to EnumConverter.CanConvertFrom.
 */
using System;
using System.ComponentModel;
using System.Security;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Windows.Data;

public class LineSpacingTypesEnumConverter : EnumConverter
{
	public LineSpacingTypesEnumConverter(Type type)
		: base(type)
	{
	}

	public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
	{
		// For example, a string source returns true at once, while an int source returns whatever
		// the base converter decides.
		if (!(sourceType == typeof(string)) && !base.CanConvertFrom(context, sourceType))
		{
			return false;
		}
		return true;
	}
}
