/*
 * Looks up a TableScheme by table name and form index.
 */
namespace GarteTo.DataManager.Model.Template
{
	public interface ITableSchemeProvider
	{
		TableScheme GetSchemeByName(string tableName, int formIndex);
	}
}
