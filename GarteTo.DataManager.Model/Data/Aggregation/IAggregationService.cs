/*
 * Computes an aggregate value for one column of a presented table, and reports which aggregate
 * functions a given column supports.
 */
using GarteTo.DataManager.Model.Data.ViewData;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.Model.Data.Aggregation
{
	public interface IAggregationService
	{
		MetaValue Aggregate(string columnUniqueName, TableViewDataPresenter table, AggregateFunction aggregateFunction);

		AggregatesKeyCollection GetAggregateFunctions(Column column);
	}
}
