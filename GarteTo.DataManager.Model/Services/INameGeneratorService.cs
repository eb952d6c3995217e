/*
 * Returns a new unique name for the given prefix.
 */
namespace GarteTo.DataManager.Model.Services
{
	using Template;

	public interface INameGeneratorService
	{
		string GenerateNewUniqueName(string prefix);
	}
}
