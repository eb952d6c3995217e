using System.Collections.Generic;

namespace GarteTo.DataManager.Model.Data.Aggregation
{
	/// <summary>
	/// Aggregate functions a column allows.
	/// </summary>
	public class AggregatesKeyCollection : List<AggregateFunction>
	{
	}
}
