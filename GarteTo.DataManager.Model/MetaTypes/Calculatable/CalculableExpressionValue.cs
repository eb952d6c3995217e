/*
 * Holds one CalculationValue, given at construction and never changed afterwards, and shows it as
 * text through that value's own ToString.
 */
using GarteTo.Core.Expressions;

namespace GarteTo.DataManager.Model.MetaTypes.Calculatable
{
	/// <summary>
	/// Result of a calculation.
	/// </summary>
	public class CalculableExpressionValue
	{
		public CalculableExpressionValue(CalculationValue calculatedValue)
		{
			CalculatedValue = calculatedValue;
		}

		public CalculationValue CalculatedValue { get; }

		public override string ToString()
		{
			return CalculatedValue.ToString();
		}
	}
}
