namespace GarteTo.DataManager.Model.MetaTypes
{
	/// <summary>
	/// A chosen item of a dropdown list: the item's id and its text.
	/// </summary>
	public class SimpleDropdownListValue
	{
		public string Id { get; set; }
		public string Value { get; set; }

		public override string ToString()
		{
			return Value;
		}
	}
}
