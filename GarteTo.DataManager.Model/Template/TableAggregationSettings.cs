/*
 * Keeps one aggregate function per column unique name in a dictionary and hands it to storage as a
 * list of ColumnAggregateFunction entries, rebuilt on each read.
 */
using System.Collections.Generic;
using System.Linq;
using GarteTo.Core.Serialization;
using GarteTo.DataManager.Model.Data.Aggregation;

namespace GarteTo.DataManager.Model.Template
{
	/// <summary>
	/// Aggregate function shown under each column, by column unique name.
	/// </summary>
	[StoredClass("TableAggregationSettings")]
	public class TableAggregationSettings
	{
		public TableAggregationSettings()
		{
			ColumnAggregateFunctions = new Dictionary<string, AggregateFunction>();
		}

		public Dictionary<string, AggregateFunction> ColumnAggregateFunctions { get; }

		/// <summary>
		/// ColumnAggregateFunctions as it is stored.
		/// </summary>
		[StoredProperty("ColumnAggregateFunctions")]
		public List<ColumnAggregateFunction> StoredFunctions
		{
			// A fresh list each time, so adding to it changes nothing.
			get { return ColumnAggregateFunctions.Select(pair => new ColumnAggregateFunction { ColumnUniqueName = pair.Key, Function = pair.Value }).ToList(); }
			set
			{
				ColumnAggregateFunctions.Clear();
				// Setting by index means a repeated column name keeps its last function instead of
				// throwing.
				foreach (var item in value)
					ColumnAggregateFunctions[item.ColumnUniqueName] = item.Function;
			}
		}
	}
}
