/*
 * Describes one serializable property: its owner and value types, its code and stored names,
 * whether it can be written and its store mode, plus accessors that take the target object.
 */
using System;

namespace GarteTo.Core.Serialization
{
	public interface IPropertyData
	{
		Type OwnerType { get; }

		Type PropertyType { get; }

		string PropertyName { get; }

		string StoredName { get; }
		
		bool CanWrite { get; }
		
		PropertyStoreMode StoreMode { get; }
		
		bool ShouldSerialize(object target);

		void SetValue(object target, object value);

		object GetValue(object target);
	}
}
