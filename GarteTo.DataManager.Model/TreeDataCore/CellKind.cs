namespace GarteTo.DataManager.TreeDataCore
{
	/// <summary>
	/// What a grid cell of a card holds.
	/// </summary>
	public enum CellKind
	{
		/// <summary>
		/// Covered by the span of a control that starts in another cell.
		/// </summary>
		Empty,

		/// <summary>
		/// No control covers the cell.
		/// </summary>
		Free,

		/// <summary>
		/// A control starts in the cell.
		/// </summary>
		Exist
	}
}
