using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace GarteTo.Core.Serialization
{
	/// <summary>
	/// Writes a list as an element with one Item element per entry: an attribute-encoded value
	/// goes in the item's value attribute, any other value is written as the item element itself,
	/// and a null item is an Item element with neither.
	/// </summary>
	public class ListSerializer : TypeSerializer
	{
		const string itemTag = "Item";
		const string valueAttributeName = "value";

		public override bool EncodeAsAttribute(object target, ISerializationContext context)
		{
			return false;
		}

		public override void Serialize(object target, XmlWriter writer, string tag, ISerializationContext context)
		{
			writer.WriteStartElement(tag);
			context.WriteRequieredNamespaces(writer);
			foreach(object item in (IList)target)
			{
				if(item == null)
				{
					writer.WriteStartElement(itemTag);
					writer.WriteEndElement();
					continue;
				}
				TypeSerializer serializer = context.GetSerializer(item.GetType());
				if(serializer.EncodeAsAttribute(item, context))
				{
					writer.WriteStartElement(itemTag);
					writer.WriteAttributeString(valueAttributeName, serializer.ToAttribute(item, context));
					writer.WriteEndElement();
				}
				else
					serializer.Serialize(item, writer, itemTag, context);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Fills the current list in place after clearing it; a new list of the given type is
		/// created only when there is none.
		/// </summary>
		public override void Deserialize(ref object target, XmlReader reader, Type type, ISerializationContext context)
		{
			IList list = (IList)(target ?? Activator.CreateInstance(type));
			list.Clear();
			Type itemType = list.GetType().GetTypeInfo().ImplementedInterfaces
				.Where(i => i.IsConstructedGenericType && i.GetGenericTypeDefinition() == typeof(IList<>))
				.Select(i => i.GenericTypeArguments[0]).FirstOrDefault() ?? typeof(object);

			if(!reader.IsEmptyElement)
			{
				while(reader.Read() && reader.NodeType != XmlNodeType.EndElement)
				{
					if(reader.NodeType != XmlNodeType.Element)
						continue;
					string value = reader.GetAttribute(valueAttributeName);
					if(value != null)
						list.Add(context.GetSerializer(itemType).FromAttribute(value, context));
					else if(reader.GetAttribute(typeAttributeName) != null)
						list.Add(ClassSerializerBase.DeserializeElement(reader, itemType, null, context));
					else
						list.Add(null);
				}
			}
			target = list;
		}
	}
}
