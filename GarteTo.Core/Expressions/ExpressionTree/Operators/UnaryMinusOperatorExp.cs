/*
 * Negates a single operand, both when evaluating and when predicting the result type, by first
 * getting the operand's value or predicted type and letting that decide the outcome.
 */
using GarteTo.Core.Expressions.TypePrediction;

namespace GarteTo.Core.Expressions.ExpressionTree.Operators
{
    public class UnaryMinusOperatorExp : UnaryOperatorExp
    {
        public UnaryMinusOperatorExp(AtomExp arg)
            : base(arg)
        {
        }

        public override CalculationValue Evaluate(ExpressionCalculationContext context)
        {
            // The operand value decides how it is negated.
            return Arg.Evaluate(context).UnaryMinusOperator(context);
        }
        
        public override PredictedType PredictType(PredictionContext context)
        {
            // The result type is whatever the operand's predicted type reports for negation, so no
            // type rules live in this class.
            return Arg.PredictType(context).PredictUnaryMinusOperationType(context);
        }
    }
}
