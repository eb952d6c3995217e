/*
 * Predicted type that marks a failure found during prediction. Its calculation type is Error and
 * ErrorDetected is true. Property and member-call prediction use this flag to pass the error on
 * unchanged.
 */
using System;
using GarteTo.Core.Expressions.Exceptions;

namespace GarteTo.Core.Expressions.TypePrediction
{
	/// <summary>
	/// Тип ошибки, обнаруженный при предскзании типа.
	/// </summary>
    public class ErrorPredictedType : PredictedType
    {
        private string _errorMessage;
        private int _errorPosition;

        public ErrorPredictedType(int errorPosition, string errorMessage)
        {
            _errorPosition = errorPosition;
            _errorMessage = errorMessage;
        }

        /// <summary>
        /// Without a given position, the position keeps the int default of 0.
        /// </summary>
        public ErrorPredictedType(string errorMessage)
        {
            _errorMessage = errorMessage;
        }

        protected override ValueType CalculationType
        {
            get { return ValueType.Error; }
        }

        public override bool ErrorDetected
        {
            get
            {
                return true;
            }
        }
    }
}
