/*
 * Predicted type with a known value type, and also the value itself when built from a value. When
 * built from a value type alone, CalculationValue stays null, so callers must check it before use.
 */
using System;

namespace GarteTo.Core.Expressions.TypePrediction
{
    public class ConstPredictedType : PredictedType
    {
        private ValueType _valueType;

        private CalculationValue _value = null;

        public ConstPredictedType(CalculationValue value)
        {
            _value = value;
            // The value must be non-null, because its ValueType is read here.
            _valueType = value.ValueType;
        }

        public ConstPredictedType(ValueType value)
        {
            _valueType = value;
        }

        protected override ValueType CalculationType
        {
            get { return _valueType; }
        }

        public ValueType ValueType
        {
            get { return _valueType; }
        }

        public CalculationValue CalculationValue
        {
            get { return _value; }
        }
    }
}
