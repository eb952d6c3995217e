/*
 * Serializes values of the single enum type given to the constructor as attribute text.
 */
using System;

namespace GarteTo.Core.Serialization
{
	public class EnumSerializer : TypeSerializer
	{
		Type enumType;
		public EnumSerializer(Type enumType)
		{
			this.enumType = enumType;
		}
		public Type EnumType { get { return enumType; } }

		public override object FromAttribute(string value, ISerializationContext context)
		{
			// The case of the name is ignored, and numeric text or comma-separated names are also
			// accepted.
			return Enum.Parse(EnumType, value, true);
		}

		public override string ToAttribute(object value, ISerializationContext context)
		{
			// Gives the member name, or a comma-separated list for combined flags.
			return value.ToString();
		}

		public override bool EncodeAsAttribute(object target, ISerializationContext context)
		{
			return true;
		}

	}
}
