/*
 * Logical-and node. Both operands are evaluated, left first, before the left value's AndOperator
 * combines them, so the right side is not skipped. Prediction delegates to the left predicted type
 * in the same way.
 */
using GarteTo.Core.Expressions.TypePrediction;

namespace GarteTo.Core.Expressions.ExpressionTree.Operators
{
	public class AndOperatorExp : OperatorExp
	{
		public AndOperatorExp(AtomExp arg1, AtomExp arg2)
			: base(arg1, arg2)
		{
		}

		public override CalculationValue Evaluate(ExpressionCalculationContext context)
		{
            return Arg1.Evaluate( context ).AndOperator( Arg2.Evaluate(context), context );
		}

        public override PredictedType PredictType(PredictionContext context)
        {
            return Arg1.PredictType( context ).PredictAndOperationType(Arg2.PredictType(context), context);
        }

        public override string ToString()
        {
            return Arg1.ToString() + " and " + Arg2.ToString();
        }
	}
}
