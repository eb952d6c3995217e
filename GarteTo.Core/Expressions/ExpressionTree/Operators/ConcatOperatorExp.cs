/*
 * Concatenation node. It evaluates the left operand, then the right, and lets the left value's
 * ConcatOperator build the result. Type prediction mirrors this through the left predicted type.
 */
using GarteTo.Core.Expressions.TypePrediction;

namespace GarteTo.Core.Expressions.ExpressionTree.Operators
{
	public class ConcatOperatorExp : OperatorExp
	{
		public ConcatOperatorExp(AtomExp arg1, AtomExp arg2)
			: base(arg1, arg2)
		{
		}

		public override CalculationValue Evaluate(ExpressionCalculationContext context)
		{
            return Arg1.Evaluate( context ).ConcatOperator( Arg2.Evaluate(context), context );
		}

        public override PredictedType PredictType(PredictionContext context)
        {
            return Arg1.PredictType( context ).PredictConcatOperationType(Arg2.PredictType(context), context);
        }
	}
}
