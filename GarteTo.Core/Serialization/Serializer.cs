using System.IO;
using System.Xml;

namespace GarteTo.Core.Serialization
{
	/// <summary>
	/// Writes an object graph to XML and reads it back. The root element carries the file
	/// version and holds the graph's root object; references between objects go by id.
	/// </summary>
	public class Serializer
	{
		public const int CurrentFileVersion = 2;
		const string rootTag = "Storage";
		const string objectTag = "Object";
		const string versionAttributeName = "version";

		SerializationMetadata metadata = new SerializationMetadata();

		public SerializationMetadata Metadata { get { return metadata; } }

		public void Serialize(object graph, Stream stream)
		{
			var context = new SerializationContext(this) { FileVersion = CurrentFileVersion };
			using(XmlWriter writer = XmlWriter.Create(stream))
			{
				writer.WriteStartElement(rootTag);
				writer.WriteAttributeString(versionAttributeName, XmlConvert.ToString(context.FileVersion));
				context.GetSerializer(graph.GetType()).Serialize(graph, writer, objectTag, context);
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Reads the root object, then sets the Reference properties and ends the deserialization
		/// of the objects that asked for it.
		/// </summary>
		public T Deserialize<T>(Stream stream)
		{
			var context = new SerializationContext(this);
			using(XmlReader reader = XmlReader.Create(stream))
			{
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
		}
	}
}
