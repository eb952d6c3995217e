using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.MetaTypes
{
	/// <summary>
	/// An item of one of the table's dropdown lists. The stored text is the item id, a line break and the item text,
	/// so a row keeps the text even when the item is gone from the list.
	/// </summary>
	[StoredClass("SimpleDropdownListMetaType")]
	public class SimpleDropdownListMetaType : MetaType
	{
		private const char Separator = '\n';

		[StoredProperty]
		public string DropdownUniqueId { get; set; }

		public override ElementaryType GetElementaryType()
		{
			return ElementaryType.String;
		}

		public SimpleDropdownListValue GetSimpleDropdownListValue(MetaValue value)
		{
			return value.IsNull ? new SimpleDropdownListValue() : (SimpleDropdownListValue)value.Value;
		}

		public MetaValue SetSimpleDropdownListValue(SimpleDropdownListValue value)
		{
			return new MetaValue(this, value);
		}

		protected override object SaveValue(object value)
		{
			var item = (SimpleDropdownListValue)value;
			return item.Id + Separator + item.Value;
		}

		protected override object LoadValue(object value)
		{
			var parts = base.LoadValue(value).ToString().Split(new[] { Separator }, 2);
			return new SimpleDropdownListValue { Id = parts[0], Value = parts.Length > 1 ? parts[1] : string.Empty };
		}
	}
}
