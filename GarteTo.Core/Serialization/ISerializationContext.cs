/*
 * Shared state for a serialization pass: serializers and the mapping between types and names,
 * object registration and ids, pending property setters keyed by object id, serialized marks,
 * deserialization callbacks, blob storage, namespace writing and the file version.
 */
using System;
using System.Xml;

namespace GarteTo.Core.Serialization
{
	public interface ISerializationContext
	{
		TypeSerializer GetSerializer(Type type);
		
		Type GetTypeByName(string name);

	    string GetNameForType(Type type);

		object GetObjectByID(int id);

		void AddPendingSetter(Action<IPropertyData,object> setValue, IPropertyData property, int id);

		void RegisterObject(object value, int id);

		int GetId(object value);

		void MarkSerialized(object value);

		bool IsMarkedSerialized(object value);

		void AddSupportDeserialization(ISupportDeserialization value);

		ISerializationBlobStorage BlobStorage { get; }

		void WriteRequieredNamespaces(XmlWriter writer);

		int FileVersion { get; }
	}
}
