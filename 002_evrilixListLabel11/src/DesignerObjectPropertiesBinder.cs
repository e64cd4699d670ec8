using System;
using System.Collections;
using System.Runtime.Serialization;

namespace evrilix.ListLabel11
{
	/// <summary>
	/// Limits what a designer object's stored parameters may hold when SetParameters reads them
	/// back from a project: the property table itself and plain values (numbers, bools, chars,
	/// enums, strings, decimals, dates, time spans and GUIDs, and arrays of them). Any other type
	/// named in the data is refused with a SerializationException, so a project file cannot make
	/// the component construct objects of its choosing.
	/// </summary>
	internal sealed class DesignerObjectPropertiesBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = Type.GetType(typeName + ", " + assemblyName, false);
			Type element = type;
			while (element != null && element.IsArray)
				element = element.GetElementType();
			if (element != null && (element == typeof(Hashtable) || element.IsPrimitive || element.IsEnum || element == typeof(string)
				|| element == typeof(decimal) || element == typeof(DateTime) || element == typeof(TimeSpan) || element == typeof(Guid)))
				return type;
			throw new SerializationException("Type '" + typeName + "' is not allowed in designer object parameters.");
		}
	}
}
