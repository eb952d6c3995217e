using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.Template
{
	/// <summary>
	/// Item of a dropdown list: ItemId is what a field stores, Value what it shows.
	/// Two items are equal when their values are.
	/// </summary>
	[StoredClass("SimpleDropdownValue")]
	public class SimpleDropdownValue
	{
		[StoredProperty]
		public string ItemId { get; set; }

		[StoredProperty]
		public string Value { get; set; }

		public override bool Equals(object obj)
		{
			var other = obj as SimpleDropdownValue;
			return other != null && ItemId == other.ItemId && Value == other.Value;
		}

		public override int GetHashCode()
		{
			return ItemId == null ? 0 : ItemId.GetHashCode();
		}
	}
}
