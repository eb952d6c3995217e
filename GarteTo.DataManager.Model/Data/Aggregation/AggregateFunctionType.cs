namespace GarteTo.DataManager.Model.Data.Aggregation
{
	/// <summary>
	/// What an aggregate function computes over the values of a column.
	/// </summary>
	public enum AggregateFunctionType
	{
		Sum,
		Average,
		Minimum,
		Maximum,
		Count
	}
}
