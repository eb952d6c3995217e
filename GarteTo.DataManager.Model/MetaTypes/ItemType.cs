/*
 * Kinds of row item: column is 0, child table is 1, and calculable expression is 2.
 */
namespace GarteTo.DataManager.Model.MetaTypes
{
	public enum ItemType
	{
		Column,

		ChildTable,

		CalculableExpression
	}
}
