/*
 * Leaf node holding a fixed value: evaluation returns the stored value whatever the context, and
 * type prediction wraps that same value so the predictor sees the constant itself.
 */
using GarteTo.Core.Expressions.TypePrediction;

namespace GarteTo.Core.Expressions.ExpressionTree
{
	public class ConstExp : AtomExp
	{
		private CalculationValue value;

		public ConstExp(CalculationValue value)
		{
            this.value = value;
		}

		public override CalculationValue Evaluate(ExpressionCalculationContext context)
		{
			return value;
		}

        public override PredictedType PredictType(PredictionContext context)
        {
            return new ConstPredictedType(value);
        }
    }
}
