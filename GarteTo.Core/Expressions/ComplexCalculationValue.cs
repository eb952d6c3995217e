/*
 * Wraps an IComplexValue and forwards value retrieval, comparison, properties, member functions
 * and text conversion to it. Equality holds only between two complex wrappers and is decided by
 * the wrapped EqualsTo; any other argument is simply unequal.
 */
using System;

namespace GarteTo.Core.Expressions
{
	public class ComplexCalculationValue: CalculationValue
	{
		private IComplexValue _value;
		
		public ComplexCalculationValue(IComplexValue value)
			: base(GarteTo.Core.Expressions.ValueType.Complex)
		{
			this._value = value;
		}
		
		public IComplexValue Value
		{
			get { return _value; }
		}

		public override object GetValue(ExpressionCalculationContext context)
		{
			return _value.GetValue();
		}

		public override int CompareTo(object obj)
		{
			// Unwraps another complex wrapper so the wrapped values compare directly; anything
			// else is passed as is to the wrapped CompareTo.
			var other = obj as ComplexCalculationValue;
			return other != null
				       ? _value.CompareTo(other.Value)
				       : _value.CompareTo(obj);
		}

		public override CalculationValue NotEqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg as ComplexCalculationValue;

			return arg1 == null ? CalculationValue.Create(true) : CalculationValue.Create(!_value.EqualsTo(arg1.Value));
		}

		public override CalculationValue EqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg as ComplexCalculationValue;

			return arg1 == null ? CalculationValue.Create(false) : CalculationValue.Create(_value.EqualsTo(arg1.Value));
		}

		public override CalculationValue GetProperty(string name)
		{
			return _value.GetProperty(name);
		}

		public override CalculationValue EvaluateMemberFunction(ExpressionCalculationContext context, string name, CalculationValue[] arguments)
		{
			// Ignores the context and does not fall back to the base, so even tostring is resolved
			// only by the wrapped value.
			return _value.EvaluateMemberFunction(name, arguments);
		}

		public override string ToString()
		{
			return Convert.ToString(_value.GetValue());
		}
	}
}
