/*
 * Returns the current FormKind; Entry and EditingForm are aliases of Tablet.
 */
namespace GarteTo.DataManager.Model.Template
{
	public interface IFormKindProvider
	{
		FormKind GetCurrentFormKind();
	}
}
