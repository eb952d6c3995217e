namespace GarteTo.DataManager.TreeDataCore
{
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
