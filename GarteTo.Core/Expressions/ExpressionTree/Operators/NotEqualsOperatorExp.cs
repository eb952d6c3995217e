/*
 * Tree node for an inequality test. Arg1 is evaluated first, and its value compares itself to
 * Arg2's value through NotEqualsOperator; PredictType asks Arg1's predicted type for the result
 * type.
 */
using GarteTo.Core.Expressions.TypePrediction;

namespace GarteTo.Core.Expressions.ExpressionTree.Operators
{
    public class NotEqualsOperatorExp : OperatorExp
    {
        public NotEqualsOperatorExp(AtomExp arg1, AtomExp arg2)
            : base(arg1, arg2)
        {
        }

        public override CalculationValue Evaluate(ExpressionCalculationContext context)
        {
            return Arg1.Evaluate(context).NotEqualsOperator(Arg2.Evaluate(context), context);
        }

        public override PredictedType PredictType(PredictionContext context)
        {
            return Arg1.PredictType(context).PredictNotEqualsOperationType(Arg2.PredictType(context), context);
        }    
    }
}
