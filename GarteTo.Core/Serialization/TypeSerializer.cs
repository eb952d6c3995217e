/*
 * Base class for per-type serializers. A type either converts to and from one attribute string or
 * writes and reads a whole element, and EncodeAsAttribute reports which form applies. Every
 * default throws NotImplementedException, so a subclass must override the members for the form it
 * reports.
 */
using System;
using System.Xml;

namespace GarteTo.Core.Serialization
{
	public abstract class TypeSerializer
	{
		protected TypeSerializer()
		{
		}

		/// <summary>
		/// Shared attribute names: type names the stored type, id tags an object, and ref points to
		/// a registered id.
		/// </summary>
		internal const string typeAttributeName = "type";
		internal const string idAttributeName = "id";
		internal const string refAttributeName = "ref";

		public virtual void Serialize(object target, XmlWriter writer, string tag, ISerializationContext context)
		{
			throw new NotImplementedException();
		}
		public virtual void Deserialize(ref object target, XmlReader reader, Type type, ISerializationContext context)
		{
			throw new NotImplementedException();
		}
		public virtual string ToAttribute(object value, ISerializationContext context)
		{
			throw new NotImplementedException();
		}
		public virtual object FromAttribute(string value, ISerializationContext context)
		{
			throw new NotImplementedException();
		}
		public virtual bool EncodeAsAttribute(object target, ISerializationContext context)
		{
			throw new NotImplementedException();
		}
	}
}
