/*
 * Stands in for a part of the expression that could not be built, keeping its message and
 * position. Evaluating it throws an invalid-expression exception built from that data. Type
 * prediction does not throw; it returns an error type carrying the same position and message, so
 * the problem is reported without stopping prediction.
 */
using GarteTo.Core.Expressions.TypePrediction;

namespace GarteTo.Core.Expressions.ExpressionTree
{
    public class ErrorExp : AtomExp
    {
        private string errorMessage;
        private int errorPosition;

        public ErrorExp(string errorMessage, int errorPosition)
        {
            this.errorMessage = errorMessage;
            this.errorPosition = errorPosition;
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
        }

        public int ErrorPosition
        {
            get { return errorPosition; }
        }

        public override CalculationValue Evaluate(ExpressionCalculationContext context)
        {
            throw context.ExpressionExceptionBuilder.InvalidExpression(ErrorPosition, ErrorMessage);
        }

        public override PredictedType PredictType(PredictionContext context)
        {
            return new ErrorPredictedType(ErrorPosition, ErrorMessage);
        }
    }
}
