using System;

namespace GarteTo.DataManager.Model.MetaTypes
{
	/// <summary>
	/// A value of a field together with its meta type. A field without a value still has a
	/// MetaValue, whose IsNull is true.
	/// </summary>
	public class MetaValue : IIsNullValueProvider
	{
		public MetaValue(MetaType metaType, object value)
		{
			MetaType = metaType;
			Value = value;
		}

		public MetaType MetaType { get; }

		public object Value { get; }

		public bool IsNull
		{
			get { return Value == null; }
		}

		public object SaveToElementaryType()
		{
			return MetaType.SaveToElementaryType(this);
		}

		/// <summary>
		/// The text of the value; empty for no value.
		/// </summary>
		public override string ToString()
		{
			return IsNull ? string.Empty : Convert.ToString(Value);
		}
	}
}
