/*
 * Leaf node that looks up a named object in the expression site. The lookup uses the lower-cased
 * name, so it ignores case. Error messages and ToString use the name as written.
 */
using System;
using GarteTo.Core.Expressions.TypePrediction;

namespace GarteTo.Core.Expressions.ExpressionTree
{
    public class ObjectRefExp : AtomExp
    {
        private string _lowCaseName;

        private string objectName;

        public ObjectRefExp(string objectName)
        {
            this.objectName = objectName;

            // A null name becomes an empty lookup key instead of throwing.
            _lowCaseName = objectName == null ? string.Empty : objectName.ToLower();
        }

        public string ObjectName
        {
            get { return objectName; }
        }

        public override CalculationValue Evaluate(ExpressionCalculationContext context)
        {
            CalculationValue result = context.ExpressionSite.GetObject(_lowCaseName);
             
            // A missing object and an object marked as not usable in expressions each throw, with
            // different exceptions.
            if (result == null)
            {
                throw context.ExpressionExceptionBuilder.ObjectNotFound(ObjectName);
            }
            
            if (result is CannotBeUsedCalculationValue)
            {
                throw context.ExpressionExceptionBuilder.ObjectCannotBeUsedInExpressions( ObjectName );
            }
            
            return result;
        }

        public override PredictedType PredictType(PredictionContext context)
        {
            return context.GetObjectType(_lowCaseName, ObjectName);
        }

        public override string ToString()
        {
            return objectName;
        }
    }
}
