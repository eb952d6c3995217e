/*
 * Supplies the default number of form columns as an int.
 */
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.Model.Services
{
	public interface IFormSettings
	{
		int GetDefaultColumnCount();
	}
}
