using System;

namespace GarteTo.Core.Expressions.TypePrediction
{
    /// <summary>
    /// Type of an expression worked out without evaluating it. Each Predict...OperationType
    /// answers the type the matching CalculationValue operator gives for these operand types, or
    /// an ErrorPredictedType where that operator throws.
    /// </summary>
    public abstract class PredictedType
    {
        protected abstract ValueType CalculationType { get; }

        public virtual bool ErrorDetected
        {
            get { return false; }
        }

        /// <summary>
        /// Mirrors TryGetValue of the value kinds; a null can be read as any of them.
        /// </summary>
        public virtual bool CanBeCastedTo<T>()
        {
            switch (CalculationType)
            {
                case ValueType.Bool:
                    return typeof(T) == typeof(bool);
                case ValueType.Double:
                    return typeof(T) == typeof(double);
                case ValueType.String:
                    return typeof(T) == typeof(string);
                case ValueType.Date:
                    return typeof(T) == typeof(DateTime);
                case ValueType.Time:
                    return typeof(T) == typeof(TimeSpan);
                case ValueType.Null:
                    return EmptyValue.Value.CanCastTo<T>();
                default:
                    return false;
            }
        }

        public PredictedType PredictAndOperationType(PredictedType other, PredictionContext context)
        {
            // Null on the left gives false whatever the right operand is.
            return Predict(other, context, (CalculationType == ValueType.Bool && IsOneOf(other, ValueType.Bool, ValueType.Null)) || CalculationType == ValueType.Null, ValueType.Bool);
        }

        public PredictedType PredictOrOperationType(PredictedType other, PredictionContext context)
        {
            return Predict(other, context, CalculationType == ValueType.Bool && IsOneOf(other, ValueType.Bool, ValueType.Null)
                || CalculationType == ValueType.Null && other.CalculationType == ValueType.Bool, ValueType.Bool);
        }

        public PredictedType PredictNotOperationType(PredictionContext context)
        {
            return PredictUnary(context, CalculationType == ValueType.Bool || CalculationType == ValueType.Null, ValueType.Bool);
        }

        public PredictedType PredictUnaryMinusOperationType(PredictionContext context)
        {
            return PredictUnary(context, IsOneOf(this, ValueType.Double, ValueType.Time, ValueType.Null), CalculationType);
        }

        /// <summary>
        /// Null concatenated with anything gives the other operand; text takes anything.
        /// </summary>
        public PredictedType PredictConcatOperationType(PredictedType other, PredictionContext context)
        {
            if (CalculationType == ValueType.Null)
            {
                return Predict(other, context, true, other.CalculationType);
            }
            return Predict(other, context, CalculationType == ValueType.String, ValueType.String);
        }

        /// <summary>
        /// Text on either side makes a text; null gives the other operand; a date takes a time.
        /// </summary>
        public PredictedType PredictPlusOperationType(PredictedType other, PredictionContext context)
        {
            if (CalculationType == ValueType.Null)
            {
                return Predict(other, context, true, other.CalculationType);
            }
            if (CalculationType == ValueType.String || other.CalculationType == ValueType.String)
            {
                return Predict(other, context, true, ValueType.String);
            }
            if (CalculationType == ValueType.Date)
            {
                return Predict(other, context, IsOneOf(other, ValueType.Time, ValueType.Null), ValueType.Date);
            }
            return Predict(other, context, IsOneOf(this, ValueType.Double, ValueType.Time) && IsOneOf(other, CalculationType, ValueType.Null), CalculationType);
        }

        /// <summary>
        /// Null minus x is -x; date minus date is a time.
        /// </summary>
        public PredictedType PredictMinusOperationType(PredictedType other, PredictionContext context)
        {
            if (CalculationType == ValueType.Null)
            {
                return Predict(other, context, other.PredictUnaryMinusOperationType(context));
            }
            if (CalculationType == ValueType.Date)
            {
                return Predict(other, context, IsOneOf(other, ValueType.Date, ValueType.Time, ValueType.Null), other.CalculationType == ValueType.Date ? ValueType.Time : ValueType.Date);
            }
            return Predict(other, context, IsOneOf(this, ValueType.Double, ValueType.Time) && IsOneOf(other, CalculationType, ValueType.Null), CalculationType);
        }

        public PredictedType PredictMultiplyOperationType(PredictedType other, PredictionContext context)
        {
            return PredictNumeric(other, context);
        }

        public PredictedType PredictDivideOperationType(PredictedType other, PredictionContext context)
        {
            return PredictNumeric(other, context);
        }

        public PredictedType PredictPowerOperationType(PredictedType other, PredictionContext context)
        {
            return PredictNumeric(other, context);
        }

        public PredictedType PredictModOperationType(PredictedType other, PredictionContext context)
        {
            // ModOperator names only the left type in its error.
            if (!ErrorDetected && !other.ErrorDetected && !IsNumeric(other))
            {
                return new ErrorPredictedType(context.ExpressionExceptionBuilder.CannotPerformOperator(CalculationType).Message);
            }
            return PredictNumeric(other, context);
        }

        /// <summary>
        /// Values of different types compare unequal rather than fail, so the answer is always a
        /// bool.
        /// </summary>
        public PredictedType PredictEqualsOperationType(PredictedType other, PredictionContext context)
        {
            return Predict(other, context, true, ValueType.Bool);
        }

        public PredictedType PredictNotEqualsOperationType(PredictedType other, PredictionContext context)
        {
            return Predict(other, context, true, ValueType.Bool);
        }

        public PredictedType PredictGreaterOperationType(PredictedType other, PredictionContext context)
        {
            return Predict(other, context, CanCompare(this, other), ValueType.Bool);
        }

        public PredictedType PredictGreaterEqualsOperationType(PredictedType other, PredictionContext context)
        {
            return Predict(other, context, CanCompare(this, other), ValueType.Bool);
        }

        public PredictedType PredictLessOperationType(PredictedType other, PredictionContext context)
        {
            return Predict(other, context, CanCompare(this, other), ValueType.Bool);
        }

        public PredictedType PredictLessEqualsOperationType(PredictedType other, PredictionContext context)
        {
            return Predict(other, context, CanCompare(this, other), ValueType.Bool);
        }

        /// <summary>
        /// Mirrors EvaluateMemberFunction: tostring for every value, getweekofyear for a date.
        /// </summary>
        public virtual PredictedType PredictFunctionCallType(PredictionContext context, string lowName, string name, PredictedType[] args)
        {
            if (ErrorDetected)
            {
                return this;
            }
            if (lowName == "tostring")
            {
                return new ConstPredictedType(ValueType.String);
            }
            if (lowName == "getweekofyear" && CalculationType == ValueType.Date)
            {
                return new ConstPredictedType(ValueType.Double);
            }
            return new ErrorPredictedType(context.ExpressionExceptionBuilder.FunctionNotFound(name).Message);
        }

        /// <summary>
        /// Mirrors GetProperty: the parts of a date, and null for any property of null.
        /// </summary>
        public virtual PredictedType PredictPropertyType(PredictionContext context, string lowName, string name)
        {
            if (ErrorDetected || CalculationType == ValueType.Null)
            {
                return this;
            }
            if (CalculationType == ValueType.Date)
            {
                switch (lowName)
                {
                    case "day":
                    case "month":
                    case "year":
                        return new ConstPredictedType(ValueType.Double);
                    case "date":
                        return new ConstPredictedType(ValueType.Date);
                    case "time":
                        return new ConstPredictedType(ValueType.Time);
                }
            }
            return new ErrorPredictedType(context.ExpressionExceptionBuilder.CanNotGetPropertyValue(name).Message);
        }

        /// <summary>
        /// Null times, divided by or to the power of anything stays null.
        /// </summary>
        private PredictedType PredictNumeric(PredictedType other, PredictionContext context)
        {
            if (CalculationType == ValueType.Null)
            {
                return Predict(other, context, true, ValueType.Null);
            }
            return Predict(other, context, IsNumeric(other), ValueType.Double);
        }

        private bool IsNumeric(PredictedType other)
        {
            return CalculationType == ValueType.Null || CalculationType == ValueType.Double && IsOneOf(other, ValueType.Double, ValueType.Null);
        }

        /// <summary>
        /// Numbers, times and texts compare with their own kind and with null (null counting as
        /// zero or empty); dates only with dates. Null on the left hands the comparison over.
        /// </summary>
        private static bool CanCompare(PredictedType left, PredictedType right)
        {
            if (left.CalculationType == ValueType.Null)
            {
                return right.CalculationType == ValueType.Null || CanCompare(right, left);
            }
            if (left.CalculationType == ValueType.Date)
            {
                return right.CalculationType == ValueType.Date;
            }
            return IsOneOf(left, ValueType.Double, ValueType.Time, ValueType.String) && IsOneOf(right, left.CalculationType, ValueType.Null);
        }

        private static bool IsOneOf(PredictedType type, params ValueType[] valueTypes)
        {
            return Array.IndexOf(valueTypes, type.CalculationType) >= 0;
        }

        /// <summary>
        /// An error in either operand is passed up as is, the left one first.
        /// </summary>
        private PredictedType Predict(PredictedType other, PredictionContext context, PredictedType result)
        {
            if (ErrorDetected)
            {
                return this;
            }
            if (other.ErrorDetected)
            {
                return other;
            }
            return result;
        }

        private PredictedType Predict(PredictedType other, PredictionContext context, bool supported, ValueType resultType)
        {
            return Predict(other, context, supported
                ? (PredictedType)new ConstPredictedType(resultType)
                : new ErrorPredictedType(context.ExpressionExceptionBuilder.CannotPerformOperator(CalculationType, other.CalculationType).Message));
        }

        private PredictedType PredictUnary(PredictionContext context, bool supported, ValueType resultType)
        {
            if (ErrorDetected)
            {
                return this;
            }
            return supported
                ? (PredictedType)new ConstPredictedType(resultType)
                : new ErrorPredictedType(context.ExpressionExceptionBuilder.CannotPerformOperator(CalculationType).Message);
        }
    }
}
