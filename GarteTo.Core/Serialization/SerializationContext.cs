/*
 * Holds the state that one run shares across type serializers. It keeps a map from ids to the
 * objects read so far, setters deferred until their target id is known, ids handed out to objects
 * being written, the set of objects marked as written, and the queued ISupportDeserialization
 * instances. Type and name lookups go to the serializer's metadata. ApplyPendingSetters resolves
 * every deferred setter by id, and ApplyEndDeserialization finishes the queued objects.
 */
using System;
using System.Collections.Generic;

namespace GarteTo.Core.Serialization
{
	public class SerializationContext : ISerializationContext
	{
		struct PendingSetter
		{
			public Action<IPropertyData, object> setValue;
			public IPropertyData property;
			public int id;
		}

		Serializer serializer;
		Dictionary<int, object> objRefs = new Dictionary<int, object>();
		List<PendingSetter> setters = new List<PendingSetter>();
		/// <summary>
		/// Compares by reference, so objects that override Equals still get separate ids.
		/// </summary>
		Dictionary<object, int> ids = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
		int counter;
		List<ISupportDeserialization> supDes = new List<ISupportDeserialization>();
		HashSet<object> serializedHash = new HashSet<object>(ReferenceEqualityComparer.Instance);

		public SerializationContext(Serializer serializer, ISerializationBlobStorage blobStorage = null)
		{
			this.serializer = serializer;
			BlobStorage = blobStorage;
		}

		public TypeSerializer GetSerializer(Type type)
		{
			return serializer.Metadata.GetSerializer(type);
		}

		public Type GetTypeByName(string name)
		{
			return serializer.Metadata.GetTypeByName(name);
		}

		public ISerializationBlobStorage BlobStorage { get; private set; }

		public string GetNameForType(Type type)
		{
			return serializer.Metadata.GetNameForType(type);
		}

		public object GetObjectByID(int id)
		{
			object result = null;
			if(objRefs.TryGetValue(id, out result))
				return result;
			return null;
		}

		public void AddPendingSetter(Action<IPropertyData, object> setValue, IPropertyData property, int id)
		{
			setters.Add(new PendingSetter() { setValue = setValue, property = property, id = id });
		}

		public void ApplyPendingSetters()
		{
			foreach(PendingSetter setter in setters)
			{
				// An id that is still unregistered passes null to its setter.
				setter.setValue(setter.property, GetObjectByID(setter.id));
			}
		}

		public void RegisterObject(object value, int id)
		{
			// The first object registered under an id wins, and later ones are ignored.
			if(!objRefs.ContainsKey(id))
				objRefs.Add(id, value);
		}

		public int GetId(object value)
		{
			int result;
			if(!ids.TryGetValue(value, out result))
			{
				// Ids count up from 0, so three new objects get 0, 1 and 2, and asking again for
				// one of them returns its existing id.
				result = counter++;
				ids.Add(value, result);
			}
			return result;
		}

		bool _xmlNamespacesWritten;

		public void WriteRequieredNamespaces(System.Xml.XmlWriter writer)
		{
			if(!_xmlNamespacesWritten)
			{
				writer.WriteAttributeString("xmlns", "i", null, System.Xml.Schema.XmlSchema.InstanceNamespace);
				_xmlNamespacesWritten = true;
			}
		}

		public void AddSupportDeserialization(ISupportDeserialization value)
		{
			supDes.Add(value);
		}

		public void ApplyEndDeserialization()
		{
			// Runs from last to first. With ClassSerializer a parent is queued before the objects
			// read inside it, so the children end first.
			for(int i = supDes.Count - 1; i >= 0; i--)
			{
				supDes[i].EndDeserialization();
			}
		}

		public void MarkSerialized(object value)
		{
			serializedHash.Add(value);
		}

		public bool IsMarkedSerialized(object value)
		{
			return serializedHash.Contains(value);
		}

		public int FileVersion { get; set; }
	}

	public class SerializationException : Exception
	{
		public SerializationException()
		{
		}
		
		public SerializationException(string message) :
			base(message)
		{
		}

		public SerializationException(string message, Exception innerException) :
			base(message, innerException)
		{
		}
	}

}
