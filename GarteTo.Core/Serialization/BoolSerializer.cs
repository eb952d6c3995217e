/*
 * Converts bool values to and from attribute text with XmlConvert, so they are written as true or
 * false, and always asks to be encoded as an attribute.
 */
using System.Xml;

namespace GarteTo.Core.Serialization
{
	public class BoolSerializer : TypeSerializer
	{
		public override object FromAttribute(string value, ISerializationContext context)
		{
			// Accepts true, false, 1 and 0, and throws on any other text.
			return XmlConvert.ToBoolean(value);
		}
		public override string ToAttribute(object value, ISerializationContext context)
		{
			return XmlConvert.ToString((bool)value);
		}
		public override bool EncodeAsAttribute(object target, ISerializationContext context)
		{
			return true;
		}
	}
}
