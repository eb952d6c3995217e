/*
 * Node calling a named function on the value of an inner expression. Evaluation computes the
 * target value, then all arguments in order, and asks the target to run the function. Prediction
 * predicts the target type first; if that type already reports an error, it is returned unchanged,
 * otherwise the target type predicts the call's result from the argument types.
 */
using System;
using System.Linq;
using GarteTo.Core.Expressions.TypePrediction;

namespace GarteTo.Core.Expressions.ExpressionTree
{
	public class MemberFunctionCallExp : AtomExp
	{
		private AtomExp expression;
		private string functionName;
		private AtomExp[] arguments;

		public MemberFunctionCallExp(AtomExp expression, string functionName, params AtomExp[] arguments)
		{
            this.functionName = functionName;
            this.arguments = arguments;
			this.expression = expression;
		}

        public AtomExp Expression
        {
            get { return expression; }
        }

        public string FunctionName
        {
            get { return functionName; }
        }

        public AtomExp[] Arguments
        {
            get { return arguments; }
        }

		public override CalculationValue Evaluate(ExpressionCalculationContext context)
		{
	        // A null inner expression, or a null result from the member call, falls through to the
	        // function-not-found exception at the end.
	        if( Expression != null )
	        {
	        	CalculationValue calclValue = Expression.Evaluate( context );

	        	if ( calclValue == null )
                {
                    throw context.ExpressionExceptionBuilder.ValueCanNotBeNull();
                }

	            // Every exception in this block, including the two thrown just below for unusable
	            // results, is caught and rethrown as a custom error carrying only the message.
	            try
	            {
					CalculationValue result = calclValue.EvaluateMemberFunction(
						context, functionName, ( from x in Arguments select x.Evaluate(context) ).ToArray() );
					
					if ( result is CannotBeUsedCalculationValue )
					{
						throw context.ExpressionExceptionBuilder.ObjectCannotBeUsedInExpressions( functionName );
					}
					
					if( result != null )
						return result;
	            }
	            catch ( Exception e )
	            {
                    throw context.ExpressionExceptionBuilder.CustomError(e.Message);
	            }
	        }

	        throw context.ExpressionExceptionBuilder.FunctionNotFound(FunctionName);
		}

        public override PredictedType PredictType(PredictionContext context)
        {
            // The inner expression must be non-null here, since its type is predicted without a
            // check.
            PredictedType predictedType = Expression.PredictType( context );
            
            if( predictedType.ErrorDetected )
            {
                return predictedType;
            }
            else
            {
                return predictedType.PredictFunctionCallType(context, functionName.ToLower(), functionName,
					( from x in Arguments select x.PredictType(context) ).ToArray() );
            }
        }
	}
}
