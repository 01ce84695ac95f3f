/*
 * Declares one interface that returns an image for an object name, and another that exposes a
 * settable Value.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace EvnoTec.ZaldeLix.Windows.Data
{
	public interface INamedImageProvider
	{
		ImageSource GetNamedImage(String objectName);
	}

	public interface ITrueValueAble 
	{
		object Value { get; set; }
	}
}
