namespace GarteTo.Core.Expressions.TypePrediction
{
    /// <summary>
    /// Prediction-time counterpart of ExpressionCalculationContext: names are resolved to types
    /// instead of values. The exception builder is created anew on each read.
    /// </summary>
    public class PredictionContext
    {
        public ExpressionExceptionBuilder ExpressionExceptionBuilder
        {
            get { return new ExpressionExceptionBuilder(); }
        }

        /// <summary>
        /// Knows no objects; a subclass answers the types of the names its site supplies.
        /// </summary>
        public virtual PredictedType GetObjectType(string lowCaseName, string name)
        {
            return new ErrorPredictedType(ExpressionExceptionBuilder.ObjectNotFound(name).Message);
        }
    }
}
