/*
 * Tree node for addition. Arg1 is evaluated before Arg2, and Arg1's value applies PlusOperator, so
 * the left operand's type decides the result; PredictType mirrors this on predicted types.
 */
using GarteTo.Core.Expressions.TypePrediction;

namespace GarteTo.Core.Expressions.ExpressionTree.Operators
{
    public class PlusOperatorExp : OperatorExp
    {
        public PlusOperatorExp(AtomExp arg1, AtomExp arg2)
            : base(arg1, arg2)
        {
        }

        public override CalculationValue Evaluate(ExpressionCalculationContext context)
        {
            return Arg1.Evaluate(context).PlusOperator(Arg2.Evaluate(context), context);
        }

        public override PredictedType PredictType(PredictionContext context)
        {
            return Arg1.PredictType(context).PredictPlusOperationType(Arg2.PredictType(context), context);
        }
    }
}
