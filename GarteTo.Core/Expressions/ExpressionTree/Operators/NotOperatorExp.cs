/*
 * Unary tree node for logical not. Evaluate and PredictType both pass the work to the operand's
 * value or predicted type, and ToString puts "not " before the operand's text without adding
 * parentheses.
 */
using GarteTo.Core.Expressions.TypePrediction;

namespace GarteTo.Core.Expressions.ExpressionTree.Operators
{
    public class NotOperatorExp : UnaryOperatorExp
    {
        public NotOperatorExp(AtomExp arg)
            : base(arg)
        {
        }

        public override CalculationValue Evaluate(ExpressionCalculationContext context)
        {
            return Arg.Evaluate(context).NotOperator(context);
        }

        public override PredictedType PredictType(PredictionContext context)
        {
            return Arg.PredictType(context).PredictNotOperationType(context);
        }

        public override string ToString()
        {
            return "not " + Arg.ToString();
        }
    }
}
