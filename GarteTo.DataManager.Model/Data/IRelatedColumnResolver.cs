/*
 * Looks up a Column from a table unique name and a column unique name.
 */
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.Model.Data
{
	public interface IRelatedColumnResolver
	{
		Column GetRelatedColumn(string tableUniqueName, string columnUniqueName);
	}
}
