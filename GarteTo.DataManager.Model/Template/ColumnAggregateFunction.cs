using GarteTo.Core.Serialization;
using GarteTo.DataManager.Model.Data.Aggregation;

namespace GarteTo.DataManager.Model.Template
{
	/// <summary>
	/// One entry of TableAggregationSettings.ColumnAggregateFunctions as it is stored.
	/// </summary>
	[StoredClass("ColumnAggregateFunction")]
	public class ColumnAggregateFunction
	{
		[StoredProperty]
		public string ColumnUniqueName { get; set; }

		[StoredProperty]
		public AggregateFunction Function { get; set; }
	}
}
