namespace GarteTo.DataManager.TreeDataCore
{
	/// <summary>
	/// What a band of a card holds.
	/// </summary>
	public enum CardAreaType
	{
		/// <summary>
		/// Grid rows of form controls.
		/// </summary>
		ControlArea,

		/// <summary>
		/// The rows of one child table.
		/// </summary>
		ChildTableArea
	}
}
