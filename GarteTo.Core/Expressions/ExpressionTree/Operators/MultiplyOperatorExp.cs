/*
 * Tree node for multiplication. Evaluate computes Arg1 and then Arg2, and Arg1's value applies
 * MultiplyOperator; PredictType follows the same path through predicted types without evaluating
 * anything.
 */
using GarteTo.Core.Expressions.TypePrediction;

namespace GarteTo.Core.Expressions.ExpressionTree.Operators
{
    public class MultiplyOperatorExp : OperatorExp
    {
        public MultiplyOperatorExp(AtomExp arg1, AtomExp arg2)
            : base(arg1, arg2)
        {
        }

        public override CalculationValue Evaluate(ExpressionCalculationContext context)
        {
            return Arg1.Evaluate(context).MultiplyOperator(Arg2.Evaluate(context), context);
        }

        public override PredictedType PredictType(PredictionContext context)
        {
            return Arg1.PredictType(context).PredictMultiplyOperationType(Arg2.PredictType(context), context);
        }
    }
}
