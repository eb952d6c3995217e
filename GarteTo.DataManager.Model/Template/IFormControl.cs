/*
 * Control placement as integer left, top, width and height, all settable.
 */
namespace GarteTo.DataManager.Model.Template
{
	public interface IFormControl
	{
		int Left { get; set; }

		int Top { get; set; }

		int Width { get; set; }

		int Height { get; set; }
	}
}
