/*
 * Greater-or-equal node. The left operand is evaluated first, then the right, and the left value's
 * GreaterEqualsOperator compares them. Type prediction delegates to the left predicted type in the
 * same order.
 */
using GarteTo.Core.Expressions.Exceptions;
using GarteTo.Core.Expressions.TypePrediction;

namespace GarteTo.Core.Expressions.ExpressionTree.Operators
{
    public class GreaterEqualsOperatorExp : OperatorExp
	{
		public GreaterEqualsOperatorExp(AtomExp arg1, AtomExp arg2)
			: base(arg1, arg2)
		{
		}

		public override CalculationValue Evaluate(ExpressionCalculationContext context)
		{
            return Arg1.Evaluate( context ).GreaterEqualsOperator( Arg2.Evaluate(context), context );
		}

        public override PredictedType PredictType(PredictionContext context)
        {
            return Arg1.PredictType( context ).PredictGreaterEqualsOperationType(Arg2.PredictType(context), context);
        }
	}
}
