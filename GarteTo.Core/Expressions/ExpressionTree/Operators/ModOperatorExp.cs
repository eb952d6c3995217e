/*
 * Tree node for the mod operator. Arg1 is evaluated before Arg2, and Arg1's value performs
 * ModOperator with it; PredictType asks Arg1's predicted type for the result type.
 */
using GarteTo.Core.Expressions.TypePrediction;

namespace GarteTo.Core.Expressions.ExpressionTree.Operators
{
    public class ModOperatorExp : OperatorExp
    {
        public ModOperatorExp(AtomExp arg1, AtomExp arg2)
            : base(arg1, arg2)
        {
        }

        public override CalculationValue Evaluate(ExpressionCalculationContext context)
        {
            return Arg1.Evaluate(context).ModOperator(Arg2.Evaluate(context), context);
        }

        public override PredictedType PredictType(PredictionContext context)
        {
            return Arg1.PredictType(context).PredictModOperationType(Arg2.PredictType(context), context);
        }
    }
}
