/*
 * Node that calls a built-in function found by its lower-cased name. Evaluation first computes
 * every argument in order, then hands the values to the function. Prediction does the same with
 * argument types. An unknown name throws during evaluation but becomes an error type during
 * prediction.
 */
using System;
using GarteTo.Core.Expressions.Exceptions;
using GarteTo.Core.Expressions.TypePrediction;

namespace GarteTo.Core.Expressions.ExpressionTree
{
    /// <summary>
    /// Вызов встроенной функции
    /// </summary>
    public class FunctionCallExp : AtomExp
    {
        private string functionName;
        private AtomExp[] arguments;

        public FunctionCallExp(string functionName, params AtomExp[] arguments)
        {
            this.functionName = functionName;
            this.arguments = arguments;

            // The name is lower-cased once, so lookups in both Evaluate and PredictType ignore
            // case; a null name throws here.
            _lowCaseFunctionName = functionName.ToLower();
        }

        private string _lowCaseFunctionName;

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
            IFunction function = BuiltInFunctions.GetFunction(_lowCaseFunctionName);

            if (function != null)
            {
                CalculationValue[] inputParameters = new CalculationValue[arguments.Length];
                // Arguments are evaluated before the try block, so an exception from an argument
                // propagates as it is and is not rewrapped below.
                for (int i = 0; i < arguments.Length; i++)
                {
                    inputParameters[i] = arguments[i].Evaluate(context);
                }

                // Exceptions from the function itself are rewrapped as a CalculateException with
                // the same message, keeping the original as the inner exception.
                try
                {
                    return function.Evaluate(context, FunctionName, new FunctionsParametersSet(context, FunctionName,
                                                                                          	inputParameters));
                }
                catch (Exception e)
                {
                	throw new CalculateException(e.Message, e);
                }
            }
			else  
			{
				throw context.ExpressionExceptionBuilder.FunctionNotFound(FunctionName);
			}
        }

        public override PredictedType PredictType(PredictionContext context)
        {
            IFunction function = BuiltInFunctions.GetFunction(_lowCaseFunctionName);

            if( function != null )
            {
                PredictedType[] inputTypes = new PredictedType[arguments.Length];
                for (int i = 0; i < arguments.Length; i++)
                {
                    inputTypes[i] = arguments[i].PredictType(context);
                }

                return function.PredictType(context, FunctionName, inputTypes);
            }
            else
            {
                // The not-found exception is built only for its message; position 0 is used
                // because this node keeps no position.
                return new ErrorPredictedType( 0, context.ExpressionExceptionBuilder.FunctionNotFound( FunctionName ).Message);
            }
        }
    }
}
