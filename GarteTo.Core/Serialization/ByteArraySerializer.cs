/*
 * Stores byte arrays in one of two forms. EncodeAsAttribute chooses the attribute form only when
 * the context has blob storage. In that form ToAttribute saves the bytes there and writes the
 * returned integer, which FromAttribute hands back to Load. Otherwise Serialize writes an element
 * carrying type and length attributes and the bytes as Base64 text, and Deserialize reads that
 * text back.
 */
using System;
using System.Xml;

namespace GarteTo.Core.Serialization
{
	public class ByteArraySerializer : TypeSerializer
	{
		public override void Deserialize(ref object target, XmlReader reader, Type type, ISerializationContext context)
		{
			XmlConvert.ToInt32(reader.GetAttribute("lenght"));
			// An element stored as <tag/> holds no bytes and is its own end, so the reader stays on it.
			if(reader.IsEmptyElement)
			{
				target = new byte[0];
				return;
			}

			// Moves onto the text node, whose value is the Base64 data.
			reader.Read();
			target = Convert.FromBase64String(reader.Value);

			// Skips ahead so the reader ends on this element's end tag, where the caller expects
			// it.
			while(reader.NodeType != XmlNodeType.EndElement)
				reader.Read();
		}

		public override void Serialize(object target, XmlWriter writer, string tag, ISerializationContext context)
		{
			writer.WriteStartElement(tag);
			// The context writes the xmlns:i declaration only on the first element that asks for
			// it.
			context.WriteRequieredNamespaces(writer);
			writer.WriteAttributeString(typeAttributeName, "Byte[]");

			byte[] value = (byte[])target;
			// Attributes must be written before WriteValue, because XmlWriter accepts no
			// attributes once element content has started.
			writer.WriteAttributeString("lenght", XmlConvert.ToString(value.Length));
			writer.WriteValue(Convert.ToBase64String(value));
			writer.WriteEndElement();
		}

		public override bool EncodeAsAttribute(object target, ISerializationContext context)
		{
			return context.BlobStorage != null;
		}

		public override string ToAttribute(object value, ISerializationContext context)
		{
			return XmlConvert.ToString(context.BlobStorage.Save((byte[])value));
		}

		public override object FromAttribute(string value, ISerializationContext context)
		{
			return context.BlobStorage.Load(XmlConvert.ToInt32(value));
		}
	}
}
