/*
 * Reads a class element in one of two ways. If it has a ref attribute, the element is resolved to
 * an object already registered under that id. Otherwise a new instance is made with the
 * parameterless constructor, registered under its id attribute, and filled property by property
 * through DeserializeInternal. Instances implementing ISupportDeserialization are queued on the
 * context and receive BeginDeserialization before any property is read.
 */
using System;
using System.Xml;

namespace GarteTo.Core.Serialization
{
	public class ClassSerializer : ClassSerializerBase
	{
		public ClassSerializer(Type type, StoredClassAttribute storedAttribute) : base(type, storedAttribute) { }

		public override void Deserialize(ref object target, XmlReader reader, Type type, ISerializationContext context)
		{
			object obj;

			string idAttrib = reader.GetAttribute(idAttributeName);
			string refAttrib = reader.GetAttribute(refAttributeName);
			if(!string.IsNullOrEmpty(refAttrib))
			{
				int refId = XmlConvert.ToInt32(refAttrib);
				// A ref to an id not registered yet gives null.
				obj = context.GetObjectByID(refId);
			}
			else
				obj = DeserializeCore(reader, type, context, idAttrib);

			target = obj;
		}

		internal virtual object DeserializeCore(XmlReader reader, Type type, ISerializationContext context, string idAttribute)
		{
			object obj = Activator.CreateInstance(type);

			// Registering before the properties are read lets nested elements point back to this
			// object by ref.
			RegisterObjectId(context, idAttribute, obj);

			ISupportDeserialization supDes = obj as ISupportDeserialization;
			if(supDes != null)
			{
				context.AddSupportDeserialization(supDes);
				supDes.BeginDeserialization();
			}

			DeserializeInternal(reader, type, context, (prop, value) =>
			{
				// Properties without a setter are read but never assigned.
				if(prop.CanWrite)
					prop.SetValue(obj, value);
			}, (prop) => prop.GetValue(obj));

			return obj;
		}

		internal static void RegisterObjectId(ISerializationContext context, string idAttribute, object obj)
		{
			if(!string.IsNullOrEmpty(idAttribute))
			{
				int id = XmlConvert.ToInt32(idAttribute);
				context.RegisterObject(obj, id);
			}
		}
	}
}
