/*
 * Converts float values to and from attribute text with XmlConvert. An empty or missing attribute
 * reads as null, and null writes as an empty string.
 */
using System.Xml;

namespace GarteTo.Core.Serialization
{
	public class FloatSerializer : TypeSerializer
	{
		public override object FromAttribute(string value, ISerializationContext context)
		{
			if(string.IsNullOrEmpty(value)) return null;
			return XmlConvert.ToSingle(value);
		}
		public override string ToAttribute(object value, ISerializationContext context)
		{
			if(value == null) return string.Empty;
			return XmlConvert.ToString((float)value);
		}
		public override bool EncodeAsAttribute(object target, ISerializationContext context)
		{
			return true;
		}
	}
}
