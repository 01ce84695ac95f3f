/*
 * An enum converter that reports conversion as possible from strings and from any source type the
 * base EnumConverter accepts.
 */
using System;
using System.ComponentModel;
using System.Security;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.Windows.Data;

public class IPENumberingTypeEnumConverter : EnumConverter
{
	public IPENumberingTypeEnumConverter(Type type)
		: base(type)
	{
	}

	public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
	{
		// A string source returns true without asking the base; any other source type gets the
		// base EnumConverter's answer.
		if (!(sourceType == typeof(string)) && !base.CanConvertFrom(context, sourceType))
		{
			return false;
		}
		return true;
	}
}
