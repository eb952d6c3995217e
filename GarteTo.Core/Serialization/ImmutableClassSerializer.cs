/*
 * Reads types that must be built in one step. Property values read from the element are collected
 * in a dictionary keyed by property name, and the subclass's CreateInstance builds the object from
 * them.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace GarteTo.Core.Serialization
{
	public abstract class ImmutableClassSerializer : ClassSerializer
	{
		protected abstract object CreateInstance(IDictionary<string, object> propertyValues);

		public ImmutableClassSerializer(Type type, StoredClassAttribute storedAttribute) : base(type, storedAttribute) { }

		internal override object DeserializeCore(XmlReader reader, Type type, ISerializationContext context, string idAttribute)
		{
			var value = new Dictionary<string, object>();
			DeserializeInternal(reader, type, context, (prop, val) =>
			{
				// Add throws if the same property name arrives twice.
				value.Add(prop.PropertyName, val);
			}, (prop) => null);

			var obj = CreateInstance(value);
			// Registration follows reading, so during reading a nested ref to this object's own id
			// resolves to null.
			RegisterObjectId(context, idAttribute, obj);
			return obj;
		}

		protected T GetValue<T>(IDictionary<string, object> propertyValues, string name, T defaultValue)
		{
			// The cast throws if the stored value is not a T; a name that is absent yields
			// defaultValue.
			if(propertyValues.ContainsKey(name))
				return (T)propertyValues[name];
			else
				return defaultValue;
		}

		protected override bool IsImmutable()
		{
			return true;
		}
	}
}
