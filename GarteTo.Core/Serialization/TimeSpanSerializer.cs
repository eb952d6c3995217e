/*
 * Stores TimeSpan values as XML Schema duration text through XmlConvert, so 90 minutes is written
 * as PT1H30M.
 */
using System;
using System.Xml;

namespace GarteTo.Core.Serialization
{
	public class TimeSpanSerializer : TypeSerializer
	{
		public override object FromAttribute(string value, ISerializationContext context)
		{
			return XmlConvert.ToTimeSpan(value);
		}
		public override string ToAttribute(object value, ISerializationContext context)
		{
			return XmlConvert.ToString((TimeSpan)value);
		}
		public override bool EncodeAsAttribute(object target, ISerializationContext context)
		{
			return true;
		}
	}
}
