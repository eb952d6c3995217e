/*
 * Greater-than node. It evaluates the left and then the right operand, and the left value's
 * GreaterOperator performs the comparison. Prediction asks the left predicted type in the same
 * way.
 */
using GarteTo.Core.Expressions.Exceptions;
using GarteTo.Core.Expressions.TypePrediction;

namespace GarteTo.Core.Expressions.ExpressionTree.Operators
{
    public class GreaterOperatorExp : OperatorExp
	{
		public GreaterOperatorExp(AtomExp arg1, AtomExp arg2)
			: base(arg1, arg2)
		{
		}

		public override CalculationValue Evaluate(ExpressionCalculationContext context)
		{
            return Arg1.Evaluate( context ).GreaterOperator( Arg2.Evaluate(context), context );
		}

        public override PredictedType PredictType(PredictionContext context)
        {
            return Arg1.PredictType( context ).PredictGreaterOperationType(Arg2.PredictType(context), context);
        }
	}
}
