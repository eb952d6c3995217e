using System.IO;
using System.Xml;

namespace GarteTo.Core.Serialization
{
	/// <summary>
	/// Writes an object graph to XML and reads it back. The root element carries the file
	/// version and holds the graph's root object; references between objects go by id, and
	/// byte arrays go to the blob storage when one is given.
	/// </summary>
	public class Serializer
	{
		public const int CurrentFileVersion = 2;
		const string rootTag = "Storage";
		const string objectTag = "Object";
		const string versionAttributeName = "version";

		SerializationMetadata metadata = new SerializationMetadata();

		public SerializationMetadata Metadata { get { return metadata; } }

		public void Serialize(object graph, XmlWriter writer, ISerializationBlobStorage blobStorage = null)
		{
			var context = new SerializationContext(this, blobStorage) { FileVersion = CurrentFileVersion };
			writer.WriteStartElement(rootTag);
			writer.WriteAttributeString(versionAttributeName, XmlConvert.ToString(context.FileVersion));
			context.GetSerializer(graph.GetType()).Serialize(graph, writer, objectTag, context);
			writer.WriteEndElement();
		}

		public void Serialize(object graph, Stream stream, ISerializationBlobStorage blobStorage = null)
		{
			using(XmlWriter writer = XmlWriter.Create(stream))
				Serialize(graph, writer, blobStorage);
		}

		/// <summary>
		/// Reads the root object, then sets the Reference properties and ends the deserialization
		/// of the objects that asked for it.
		/// </summary>
		public T Deserialize<T>(XmlReader reader, ISerializationBlobStorage blobStorage = null)
		{
			var context = new SerializationContext(this, blobStorage);
			reader.MoveToContent();
			context.FileVersion = XmlConvert.ToInt32(reader.GetAttribute(versionAttributeName));
			do
				reader.Read();
			while(reader.NodeType != XmlNodeType.Element);

			object result = ClassSerializerBase.DeserializeElement(reader, typeof(T), null, context);
			context.ApplyPendingSetters();
			context.ApplyEndDeserialization();
			return (T)result;
		}

		public T Deserialize<T>(Stream stream, ISerializationBlobStorage blobStorage = null)
		{
			using(XmlReader reader = XmlReader.Create(stream))
				return Deserialize<T>(reader, blobStorage);
		}
	}
}
