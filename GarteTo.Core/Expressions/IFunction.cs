/*
 * Internal function contract: Evaluate computes a CalculationValue, and PredictType derives a
 * result type from the predicted parameter types.
 */
using GarteTo.Core.Expressions.TypePrediction;

namespace GarteTo.Core.Expressions
{
	internal interface IFunction
	{
		CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms);
		PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters);
	}
}
