/*
 * Anything that can produce a description string on request.
 */
namespace GarteTo.DataManager.Model.Template
{
	public interface IDescriptive
	{
		string GetDescription();
	}
}
