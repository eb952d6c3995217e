/*
 * Tree node for subtraction. Arg1's value is computed first and applies MinusOperator to Arg2's
 * value, so the left operand decides the behaviour; PredictType mirrors this on predicted types.
 */
using GarteTo.Core.Expressions.TypePrediction;

namespace GarteTo.Core.Expressions.ExpressionTree.Operators
{
    public class MinusOperatorExp : OperatorExp
    {
        public MinusOperatorExp(AtomExp arg1, AtomExp arg2)
            : base(arg1, arg2)
        {
        }

        public override CalculationValue Evaluate(ExpressionCalculationContext context)
        {
            return Arg1.Evaluate(context).MinusOperator(Arg2.Evaluate(context), context);
        }

        public override PredictedType PredictType(PredictionContext context)
        {
            return Arg1.PredictType(context).PredictMinusOperationType(Arg2.PredictType(context), context);
        }
    }
}
