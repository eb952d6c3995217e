using GarteTo.DataManager.Model.Template.FormControls;

namespace GarteTo.DataManager.TreeDataCore
{
	/// <summary>
	/// A band of a card: rows of grid cells, or one child table.
	/// </summary>
	public class CardArea
	{
		public CardAreaType AreaType { get; set; }

		/// <summary>
		/// Rows of cells, each as wide as the form; only for a control area.
		/// </summary>
		public CardCellDescriptor[][] Elements { get; set; }

		/// <summary>
		/// Only for a child table area.
		/// </summary>
		public ChildTableFormControl ChildTalbleControl { get; set; }
	}
}
