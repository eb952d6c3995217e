/*
 * Division node. Both operands are evaluated left then right, and the left value's DivideOperator
 * produces the quotient. Prediction asks the left predicted type, given the right one.
 */
using GarteTo.Core.Expressions.TypePrediction;

namespace GarteTo.Core.Expressions.ExpressionTree.Operators
{
	public class DivideOperatorExp : OperatorExp
	{
		public DivideOperatorExp(AtomExp arg1, AtomExp arg2)
			: base(arg1, arg2)
		{
		}

		public override CalculationValue Evaluate(ExpressionCalculationContext context)
		{
            return Arg1.Evaluate( context ).DivideOperator( Arg2.Evaluate(context), context );
		}

        public override PredictedType PredictType(PredictionContext context)
        {
            return Arg1.PredictType( context ).PredictDivideOperationType(Arg2.PredictType(context), context);
        }
	}
}
