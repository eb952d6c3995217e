namespace GarteTo.DataManager.Model.MetaTypes
{
	/// <summary>
	/// What a name in a row stands for: a column, a child table or a calculation.
	/// </summary>
	public class ItemDescriptor
	{
		public ItemDescriptor(ItemType itemType, string name)
		{
			ItemType = itemType;
			Name = name;
		}

		public ItemType ItemType { get; }
		public string Name { get; }
	}
}
