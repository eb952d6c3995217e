using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

namespace GarteTo.Core.Serialization
{
	/// <summary>
	/// Writes an object as an element: type name, id and the attribute-encoded properties as
	/// attributes, the other properties as child elements named by their stored names. An object
	/// already written in the same pass is written again only as a ref to its id.
	/// </summary>
	public abstract class ClassSerializerBase : TypeSerializer
	{
		PropertyDataCollection properties = new PropertyDataCollection();

		protected ClassSerializerBase(Type type, StoredClassAttribute storedAttribute)
		{
			foreach(PropertyInfo property in type.GetRuntimeProperties())
			{
				var attribute = property.GetCustomAttribute<StoredPropertyAttribute>(true);
				if(attribute != null)
					properties.Add(new PropertyData(property, attribute));
			}
		}

		/// <summary>
		/// An immutable object is built only after all its properties are read, so its Reference
		/// properties are resolved at once instead of through pending setters.
		/// </summary>
		protected virtual bool IsImmutable()
		{
			return false;
		}

		public override bool EncodeAsAttribute(object target, ISerializationContext context)
		{
			return false;
		}

		public override void Serialize(object target, XmlWriter writer, string tag, ISerializationContext context)
		{
			writer.WriteStartElement(tag);
			context.WriteRequieredNamespaces(writer);
			writer.WriteAttributeString(typeAttributeName, context.GetNameForType(target.GetType()));
			if(context.IsMarkedSerialized(target))
			{
				writer.WriteAttributeString(refAttributeName, XmlConvert.ToString(context.GetId(target)));
				writer.WriteEndElement();
				return;
			}
			context.MarkSerialized(target);
			writer.WriteAttributeString(idAttributeName, XmlConvert.ToString(context.GetId(target)));

			var elements = new List<IPropertyData>();
			foreach(IPropertyData property in properties)
			{
				if(!property.ShouldSerialize(target))
					continue;
				object value = property.GetValue(target);
				if(property.StoreMode == PropertyStoreMode.Reference)
					writer.WriteAttributeString(property.StoredName, XmlConvert.ToString(context.GetId(value)));
				else if(context.GetSerializer(value.GetType()).EncodeAsAttribute(value, context))
					writer.WriteAttributeString(property.StoredName, context.GetSerializer(value.GetType()).ToAttribute(value, context));
				else
					elements.Add(property);
			}
			foreach(IPropertyData property in elements)
			{
				object value = property.GetValue(target);
				context.GetSerializer(value.GetType()).Serialize(value, writer, property.StoredName, context);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Reads the properties of the element the reader is on and leaves the reader on its end
		/// tag (or on the element itself when it is empty). Unknown attributes and elements are
		/// skipped.
		/// </summary>
		internal void DeserializeInternal(XmlReader reader, Type type, ISerializationContext context,
			Action<IPropertyData, object> setValue, Func<IPropertyData, object> getValue)
		{
			IPropertyData property;
			if(reader.MoveToFirstAttribute())
			{
				do
				{
					if(reader.NamespaceURI.Length != 0 || !properties.TryGetValue(reader.LocalName, out property))
						continue;
					if(property.StoreMode != PropertyStoreMode.Reference)
						setValue(property, context.GetSerializer(property.PropertyType).FromAttribute(reader.Value, context));
					else if(IsImmutable())
						setValue(property, context.GetObjectByID(XmlConvert.ToInt32(reader.Value)));
					else
						context.AddPendingSetter(setValue, property, XmlConvert.ToInt32(reader.Value));
				}
				while(reader.MoveToNextAttribute());
				reader.MoveToElement();
			}
			if(reader.IsEmptyElement)
				return;

			while(reader.Read() && reader.NodeType != XmlNodeType.EndElement)
			{
				if(reader.NodeType != XmlNodeType.Element)
					continue;
				if(properties.TryGetValue(reader.LocalName, out property))
					setValue(property, DeserializeElement(reader, property.PropertyType, getValue(property), context));
				else if(!reader.IsEmptyElement)
				{
					int depth = reader.Depth;
					while(reader.Read() && reader.Depth > depth) ;
				}
			}
		}

		/// <summary>
		/// Reads the element the reader is on with the serializer of the type named in its type
		/// attribute, or of declaredType when it has none; target is the current value, which a
		/// serializer may fill in place.
		/// </summary>
		internal static object DeserializeElement(XmlReader reader, Type declaredType, object target, ISerializationContext context)
		{
			string typeName = reader.GetAttribute(typeAttributeName);
			Type type = typeName != null ? context.GetTypeByName(typeName) : declaredType;
			context.GetSerializer(type).Deserialize(ref target, reader, type, context);
			return target;
		}
	}
}
