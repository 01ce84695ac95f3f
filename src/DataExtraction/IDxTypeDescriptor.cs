/*
 * Describes one extractable type by its runtime Type, its names and its property descriptors,
 * exposed both as an array and as a string-keyed map. Properties are added one at a time or from a
 * DatabaseWrapper, and copies are taken with or without a list of property global names.
 */
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	public interface IDxTypeDescriptor
	{
		IDxPropertyDescriptor[] Properties { get; }
		Dictionary<string, IDxPropertyDescriptor> PropertyMap { get; }
		void AddProperties(DatabaseWrapper dbw);
		void AddProperty(IDxPropertyDescriptor prop);
		void RemoveProperty(IDxPropertyDescriptor prop);
		string GlobalName { get; }
		string DisplayName { get; set; }
		bool HasPerInstanceProperties { get; }
		bool IsInUse { get; set; }

		/// <summary>
		/// The type of the object represented by this IDxTypeDescriptor.
		/// </summary>
		Type Type { get; }		
		IDxTypeDescriptor CreateCopy(List<string> propGlobalNames);
		IDxTypeDescriptor CreateCopy();
	}
}
