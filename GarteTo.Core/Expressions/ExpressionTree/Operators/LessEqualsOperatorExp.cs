/*
 * Tree node for a less-or-equal comparison. Evaluate computes Arg1 before Arg2 and lets Arg1's
 * value apply LessEqualsOperator; PredictType follows the same shape on predicted types and
 * computes no values.
 */
using GarteTo.Core.Expressions.TypePrediction;

namespace GarteTo.Core.Expressions.ExpressionTree.Operators
{
    public class LessEqualsOperatorExp : OperatorExp
    {
        public LessEqualsOperatorExp(AtomExp arg1, AtomExp arg2)
            : base(arg1, arg2)
        {
        }

        public override CalculationValue Evaluate(ExpressionCalculationContext context)
        {
            return Arg1.Evaluate(context).LessEqualsOperator(Arg2.Evaluate(context), context);
        }

        public override PredictedType PredictType(PredictionContext context)
        {
            return Arg1.PredictType(context).PredictLessEqualsOperationType(Arg2.PredictType(context), context);
        }    
    }
}
