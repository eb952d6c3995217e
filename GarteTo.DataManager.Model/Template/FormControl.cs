using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.Template
{
	/// <summary>
	/// Control placed on an edit form; position and size are counted in grid cells.
	/// </summary>
	public abstract class FormControl : IFormControl
	{
		[StoredProperty]
		public int Left { get; set; }

		[StoredProperty]
		public int Top { get; set; }

		[StoredProperty]
		public int Width { get; set; }

		[StoredProperty]
		public int Height { get; set; }
	}
}
