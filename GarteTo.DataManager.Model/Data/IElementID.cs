/*
 * Anything identified by a string unique name implements this single property.
 */
namespace GarteTo.DataManager.Model.Data
{
	public interface IElementID
	{
		string UniqueName { get; }
	}
}
