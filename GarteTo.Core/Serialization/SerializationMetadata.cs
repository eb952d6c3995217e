using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GarteTo.Core.Serialization
{
	/// <summary>
	/// Finds the serializer for a type and maps types to the names written in the type attribute:
	/// a [StoredClass] type by its stored name, any other type by its own name.
	/// </summary>
	public class SerializationMetadata
	{
		Dictionary<Type, TypeSerializer> serializers = new Dictionary<Type, TypeSerializer>();
		Dictionary<string, Type> typesByName = new Dictionary<string, Type>();

		public SerializationMetadata()
		{
			Register(typeof(bool), new BoolSerializer());
			Register(typeof(int), new IntSerializer());
			Register(typeof(long), new Int64Serializer());
			Register(typeof(double), new DoubleSerializer());
			Register(typeof(float), new FloatSerializer());
			Register(typeof(string), new StringSerializer());
			Register(typeof(TimeSpan), new TimeSpanSerializer());
			Register(typeof(byte[]), new ByteArraySerializer());
		}

		void Register(Type type, TypeSerializer serializer)
		{
			serializers[type] = serializer;
			typesByName[GetNameForType(type)] = type;
		}

		/// <summary>
		/// Classes use the serializer named by [Serializer], else a ClassSerializer when they carry
		/// [StoredClass]; other lists use a ListSerializer.
		/// </summary>
		public TypeSerializer GetSerializer(Type type)
		{
			TypeSerializer serializer;
			if(serializers.TryGetValue(type, out serializer))
				return serializer;

			TypeInfo info = type.GetTypeInfo();
			var storedAttribute = info.GetCustomAttribute<StoredClassAttribute>(false);
			var serializerAttribute = info.GetCustomAttribute<SerializerAttribute>(true);
			if(info.IsEnum)
				serializer = new EnumSerializer(type);
			else if(serializerAttribute != null)
				serializer = (TypeSerializer)Activator.CreateInstance(serializerAttribute.SerializerType, type, storedAttribute);
			else if(storedAttribute != null)
				serializer = new ClassSerializer(type, storedAttribute);
			else if(typeof(IList).GetTypeInfo().IsAssignableFrom(info))
				serializer = new ListSerializer();
			else
				throw new SerializationException("No serializer for type " + type.FullName);

			Register(type, serializer);
			return serializer;
		}

		/// <summary>
		/// A name not met yet is looked up among the [StoredClass] types of the loaded assemblies
		/// that reference this one.
		/// </summary>
		public Type GetTypeByName(string name)
		{
			Type type;
			if(!typesByName.TryGetValue(name, out type))
			{
				Assembly core = typeof(SerializationMetadata).GetTypeInfo().Assembly;
				foreach(Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()
					.Where(a => a == core || a.GetReferencedAssemblies().Any(r => r.Name == core.GetName().Name)))
				{
					foreach(TypeInfo info in assembly.DefinedTypes)
					{
						var storedAttribute = info.GetCustomAttribute<StoredClassAttribute>(false);
						if(storedAttribute != null && !typesByName.ContainsKey(storedAttribute.Name))
							typesByName.Add(storedAttribute.Name, info.AsType());
					}
				}
				typesByName.TryGetValue(name, out type);
			}
			if(type == null)
				throw new SerializationException("Unknown stored type " + name);
			return type;
		}

		public string GetNameForType(Type type)
		{
			var storedAttribute = type.GetTypeInfo().GetCustomAttribute<StoredClassAttribute>(false);
			return storedAttribute != null ? storedAttribute.Name : type.Name;
		}
	}
}
