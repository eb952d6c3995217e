/*
 * Writes strings as attribute text. Text with characters XML cannot hold becomes HEX followed by
 * the Base64 of its UTF-8 bytes. Plain text that already starts with either marker gets a PLN
 * prefix, so reading back can tell the cases apart. Markers are only stripped when FileVersion is
 * above 1; older files return the text exactly as stored.
 */
using System.Xml;
using System;

namespace GarteTo.Core.Serialization
{
	public class StringSerializer : TypeSerializer
	{
		private const string HexPrefix = "HEX";
		private const string PlainPrefix = "PLN";

		public override object FromAttribute(string value, ISerializationContext context)
		{
			if(value != null && context.FileVersion > 1)
			{
				if(value.StartsWith(PlainPrefix))
					return value.Substring(PlainPrefix.Length);
				if(value.StartsWith(HexPrefix))
				{
					var data = Convert.FromBase64String(value.Substring(HexPrefix.Length));
					return System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
				}
			}
			return value;
		}

		public override string ToAttribute(object value, ISerializationContext context)
		{
			// Convert.ToString turns null into an empty string.
			var sValue = Convert.ToString(value);
			if(HasInvalidChracter(sValue))
			{
				var data = System.Text.Encoding.UTF8.GetBytes(sValue);
				return HexPrefix + Convert.ToBase64String(data);
			}
			else
			{
				if(NeedAddPrefix(sValue))
					return PlainPrefix + sValue;
			}
			return sValue;
		}

		bool NeedAddPrefix(string value)
		{
			return !String.IsNullOrEmpty(value) && (value.StartsWith(HexPrefix) || value.StartsWith(PlainPrefix));
		}

		bool HasInvalidChracter(string value)
		{
			try
			{
				// VerifyXmlChars returns the same string when it is valid and throws otherwise, so
				// any exception counts as an invalid character.
				return XmlConvert.VerifyXmlChars(value) != value;
			}
			catch
			{
				return true;
			}
		}

		public override bool EncodeAsAttribute(object target, ISerializationContext context)
		{
			return true;
		}
	}
}
