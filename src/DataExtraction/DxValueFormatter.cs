/*
 * Formatters turn a value into a display object. The real-number variant also maps a string back
 * through UnFormat.
 */
using System;
using EvnoTec.ZaldeLix.GraphicsInterface;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Colors;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	public interface IDxValueFormatter
	{
		object Format(Object val);
	}

	internal interface IDxRealFormatter : IDxValueFormatter
	{
		object UnFormat(string val);
	}
}
