using System;
using System.Reflection;

namespace GarteTo.Core.Serialization
{
	/// <summary>
	/// A property marked with [StoredProperty], read and written through reflection.
	/// </summary>
	public class PropertyData : IPropertyData
	{
		PropertyInfo property;
		StoredPropertyAttribute storedAttribute;

		public PropertyData(PropertyInfo property, StoredPropertyAttribute storedAttribute)
		{
			this.property = property;
			this.storedAttribute = storedAttribute;
		}

		public Type OwnerType { get { return property.DeclaringType; } }

		public Type PropertyType { get { return property.PropertyType; } }

		public string PropertyName { get { return property.Name; } }

		/// <summary>
		/// The attribute's stored name, or the property name when the attribute gives none.
		/// </summary>
		public string StoredName { get { return storedAttribute.StoredName ?? property.Name; } }

		public bool CanWrite { get { return property.CanWrite; } }

		public PropertyStoreMode StoreMode { get { return storedAttribute.StoreMode; } }

		/// <summary>
		/// Obsolete properties are only read, and null values are not written.
		/// </summary>
		public bool ShouldSerialize(object target)
		{
			return StoreMode != PropertyStoreMode.Obsolete && GetValue(target) != null;
		}

		public void SetValue(object target, object value)
		{
			property.SetValue(target, value);
		}

		public object GetValue(object target)
		{
			return property.GetValue(target);
		}
	}
}
