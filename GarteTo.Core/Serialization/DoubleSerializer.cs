/*
 * Converts double values to and from attribute text with XmlConvert. An empty or missing attribute
 * reads as null, and null writes as an empty string.
 */
using System.Xml;

namespace GarteTo.Core.Serialization
{
	public class DoubleSerializer : TypeSerializer
	{
		public override object FromAttribute(string value, ISerializationContext context)
		{
			if(string.IsNullOrEmpty(value)) return null;
			return XmlConvert.ToDouble(value);
		}
		public override string ToAttribute(object value, ISerializationContext context)
		{
			if(value == null) return string.Empty;
			return XmlConvert.ToString((double)value);
		}
		public override bool EncodeAsAttribute(object target, ISerializationContext context)
		{
			return true;
		}
	}
}
