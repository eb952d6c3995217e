using GarteTo.Core.Expressions.TypePrediction;

namespace GarteTo.Core.Expressions.ExpressionTree.Operators
{
    public class PowerOperatorExp : OperatorExp
    {
        public PowerOperatorExp(AtomExp arg1, AtomExp arg2)
            : base(arg1, arg2)
        {
        }

        public override CalculationValue Evaluate(ExpressionCalculationContext context)
        {
            // Arg1 is evaluated before Arg2, and the left value's PowerOperator raises it to the
            // right value.
            return Arg1.Evaluate(context).PowerOperator(Arg2.Evaluate(context), context);
        }

        public override PredictedType PredictType(PredictionContext context)
        {
            return Arg1.PredictType(context).PredictPowerOperationType(Arg2.PredictType(context), context);
        }
    }
}
