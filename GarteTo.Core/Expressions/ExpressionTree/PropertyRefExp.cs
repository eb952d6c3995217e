/*
 * Node that reads a named property from the value of an inner expression, matched by lower-cased
 * name. Evaluation computes the inner value and asks it for the property. Prediction returns the
 * inner type unchanged if it already reports an error; otherwise it asks that type for the
 * property's type.
 */
using System;
using System.Reflection;
using GarteTo.Core.Expressions.TypePrediction;

namespace GarteTo.Core.Expressions.ExpressionTree
{
	public class PropertyRefExp : AtomExp
	{
		private AtomExp expression;
		private string propertyName;
        private string _lowCasePropertyName;

		public PropertyRefExp(AtomExp expression, string propertyName)
		{
			this.expression = expression;
			this.propertyName = propertyName;
            _lowCasePropertyName = propertyName.ToLower();
		}

        public AtomExp Expression
        {
            get { return expression; }
        }

        public string PropertyName
        {
            get { return propertyName; }
        }

        /// <summary>
        /// Lower-cased form of the name, used as the key for both GetProperty and prediction.
        /// </summary>
        public string LowCasePropertyName
        {
            get { return _lowCasePropertyName; }
        }

        public override CalculationValue Evaluate(ExpressionCalculationContext context)
        {
            // A null inner expression, or a null property result, ends in the cannot-get-property
            // exception at the end.
            if ( Expression != null )
            {
                CalculationValue calclValue = Expression.Evaluate(context);

                if (calclValue == null)
                {
                    throw context.ExpressionExceptionBuilder.ValueCanNotBeNull();
                }

                // Every exception in this block, including the unusable-object exception thrown
                // inside it, is rethrown as a custom error with only the message.
                try
                {
                    CalculationValue result = calclValue.GetProperty(_lowCasePropertyName);

                    if ( result is CannotBeUsedCalculationValue )
                    {
                        throw context.ExpressionExceptionBuilder.ObjectCannotBeUsedInExpressions(PropertyName);
                    }
                    
                    if( result != null )
						return result;
                }
                catch ( Exception e )
                {
                    throw context.ExpressionExceptionBuilder.CustomError(e.Message);
                }
            }

            throw context.ExpressionExceptionBuilder.CanNotGetPropertyValue(PropertyName);  
        }

        public override PredictedType PredictType( PredictionContext context )
        {
            // The inner expression must be non-null here, because its type is predicted without a
            // check.
            PredictedType predictedType = Expression.PredictType(context);

            if( predictedType.ErrorDetected )
            {
                return predictedType;
            }
            else
            {
                return predictedType.PredictPropertyType( context, _lowCasePropertyName, PropertyName );
            }
        }
	}
}
