/*
 * Tree node for a strict less-than comparison. Arg1 is evaluated first, and its value applies
 * LessOperator to Arg2's value; PredictType does the same on predicted types only.
 */
using GarteTo.Core.Expressions.TypePrediction;

namespace GarteTo.Core.Expressions.ExpressionTree.Operators
{
    public class LessOperatorExp : OperatorExp
    {
        public LessOperatorExp(AtomExp arg1, AtomExp arg2)
            : base(arg1, arg2)
        {
        }

        public override CalculationValue Evaluate(ExpressionCalculationContext context)
        {
            return Arg1.Evaluate(context).LessOperator(Arg2.Evaluate(context), context);
        }

        public override PredictedType PredictType(PredictionContext context)
        {
            return Arg1.PredictType(context).PredictLessOperationType(Arg2.PredictType(context), context);
        }
    }
}
