/*
 * Equality node. It evaluates the left and then the right operand, and the left value's
 * EqualsOperator decides the comparison. Prediction follows the same left-to-right delegation on
 * predicted types.
 */
using GarteTo.Core.Expressions.Exceptions;
using GarteTo.Core.Expressions.TypePrediction;

namespace GarteTo.Core.Expressions.ExpressionTree.Operators
{
    public class EqualsOperatorExp : OperatorExp
	{
		public EqualsOperatorExp(AtomExp arg1, AtomExp arg2)
			: base(arg1, arg2)
		{
		}

		public override CalculationValue Evaluate(ExpressionCalculationContext context)
		{
            return Arg1.Evaluate( context ).EqualsOperator( Arg2.Evaluate(context), context );
		}

        public override PredictedType PredictType(PredictionContext context)
        {
            return Arg1.PredictType( context ).PredictEqualsOperationType(Arg2.PredictType(context), context);
        }
	}
}
