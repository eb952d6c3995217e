using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.TreeDataCore
{
	/// <summary>
	/// One grid cell of a card; FormControl is set for an Exist cell only.
	/// </summary>
	public class CardCellDescriptor
	{
		public CellKind CellKind { get; set; }

		public FormControl FormControl { get; set; }
	}
}
