/*
 * Converts long values to and from attribute text with XmlConvert, and always asks to be encoded
 * as an attribute.
 */
using System.Xml;

namespace GarteTo.Core.Serialization
{
	public class Int64Serializer : TypeSerializer
	{
		public override object FromAttribute(string value, ISerializationContext context)
		{
			// Unlike the int serializer, this does not map empty text to null; XmlConvert throws
			// on it.
			return XmlConvert.ToInt64(value);
		}
		public override string ToAttribute(object value, ISerializationContext context)
		{
			return XmlConvert.ToString((long)value);
		}
		public override bool EncodeAsAttribute(object target, ISerializationContext context)
		{
			return true;
		}
	}
}
