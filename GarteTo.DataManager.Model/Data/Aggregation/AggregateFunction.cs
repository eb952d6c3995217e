using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GarteTo.Core.Serialization;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.MetaTypes.Calculatable;

namespace GarteTo.DataManager.Model.Data.Aggregation
{
	/// <summary>
	/// Computes one value over the values of a column. Empty values take no part; the count is a
	/// number, the other results are values of the column's own type, and no values at all give
	/// an empty result except for the count and the sum.
	/// </summary>
	[StoredClass("AggregateFunction")]
	public class AggregateFunction
	{
		[StoredProperty]
		public AggregateFunctionType FunctionType { get; set; }

		public MetaValue Aggregate(MetaType metaType, IEnumerable<MetaValue> values)
		{
			var present = values.Where(value => !value.IsNull).ToList();
			switch (FunctionType)
			{
				case AggregateFunctionType.Count:
					return new NumberMetaType().LoadFromElementaryType((double)present.Count);
				case AggregateFunctionType.Sum:
					return metaType.LoadFromElementaryType(present.Sum(value => ToNumber(value)));
				case AggregateFunctionType.Average:
					return metaType.LoadFromElementaryType(present.Count == 0 ? (object)null : present.Average(value => ToNumber(value)));
				case AggregateFunctionType.Minimum:
					return present.OrderBy(value => ToComparable(value)).FirstOrDefault() ?? new MetaValue(metaType, null);
				default:
					return present.OrderByDescending(value => ToComparable(value)).FirstOrDefault() ?? new MetaValue(metaType, null);
			}
		}

		private static double ToNumber(MetaValue value)
		{
			var calculated = value.Value as CalculableExpressionValue;
			double result;
			if (calculated != null)
				return calculated.CalculatedValue.TryGetValue(out result) ? result : 0;
			return Convert.ToDouble(value.Value, CultureInfo.InvariantCulture);
		}

		private static object ToComparable(MetaValue value)
		{
			var calculated = value.Value as CalculableExpressionValue;
			return calculated != null ? calculated.CalculatedValue : value.Value;
		}
	}
}
