/*
 * Tree node for or. Both operands are evaluated, Arg1 first, before Arg1's value combines them, so
 * nothing here skips the right side. ToString joins the operand texts with " or " and adds no
 * parentheses.
 */
using GarteTo.Core.Expressions.TypePrediction;

namespace GarteTo.Core.Expressions.ExpressionTree.Operators
{
    public class OrOperatorExp : OperatorExp
    {
        public OrOperatorExp(AtomExp arg1, AtomExp arg2)
            : base(arg1, arg2)
        {
        }

        public override CalculationValue Evaluate(ExpressionCalculationContext context)
        {
            return Arg1.Evaluate(context).OrOperator(Arg2.Evaluate(context), context);
        }

        public override PredictedType PredictType(PredictionContext context)
        {
            return Arg1.PredictType(context).PredictOrOperationType(Arg2.PredictType(context), context);
        }

        public override string ToString()
        {
            return Arg1.ToString() + " or " + Arg2.ToString();
        }
    }
}
