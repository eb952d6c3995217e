/*
 * Attribute naming a serializer type for a class or property; derived classes inherit it, and the
 * type is stored as given, with no check.
 */
using System;


namespace GarteTo.Core.Serialization
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, Inherited = true)]
    public sealed class SerializerAttribute : Attribute
    {
        private Type serializerType;
        public Type SerializerType => this.serializerType;
        public SerializerAttribute(Type serializerType)
        {
            this.serializerType = serializerType;
        }
    }
}
