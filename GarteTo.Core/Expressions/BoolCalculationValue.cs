/*
 * Gives boolean operands their behaviour when an expression is evaluated: And, Or, Not, equality
 * and ordering. Each binary operator handles only another bool and hands every other operand to
 * the base class, so the rules for mixed types live there.
 */
using System;

namespace GarteTo.Core.Expressions
{
	/// <summary>
	/// Holds a logical value; a null operand counts as false.
	/// </summary>
	class BoolCalculationValue : CalculationValue
	{
		/// <summary>
		/// Set once in the constructor; every operator returns a new value and never changes this
		/// one.
		/// </summary>
		private bool _value;

		public bool Value
		{
			get { return _value; }
		}

		public BoolCalculationValue(bool value)
			: base(GarteTo.Core.Expressions.ValueType.Bool)
		{
			_value = value;
		}

		public override string ToString()
		{
			return _value.ToString();
		}

		public override object GetValue(ExpressionCalculationContext context)
		{
			return _value;
		}

		/// <summary>
		/// Only a request for bool is answered here; any other T is left to the base class.
		/// </summary>
		public override bool TryGetValue<T>(out T result)
		{
			if (typeof(T) == typeof(bool))
			{
				result = (T)(object)Value;
				return true;
			}

			return base.TryGetValue(out result);
		}

		public override CalculationValue AndOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			// As yields either a BoolCalculationValue or null. The argument has already been
			// evaluated when this runs, so And does not short-circuit: a false left side still
			// comes with a computed right side.
			var arg1 = arg.As<BoolCalculationValue>();
			if (arg1 != null) return CalculationValue.Create(Value && arg1.Value);

			return base.AndOperator(arg, context);
		}

		public override CalculationValue OrOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<BoolCalculationValue>();
			if (arg1 != null) return CalculationValue.Create(Value || arg1.Value);

			return base.OrOperator(arg, context);
		}

		public override CalculationValue NotOperator(ExpressionCalculationContext context)
		{
			return CalculationValue.Create(!Value);
		}

		public override CalculationValue EqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<BoolCalculationValue>();
			if (arg1 != null) return CalculationValue.Create(Value == arg1.Value);

			return base.EqualsOperator(arg, context);
		}

		public override CalculationValue NotEqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<BoolCalculationValue>();
			if (arg1 != null) return CalculationValue.Create(Value != arg1.Value);

			return base.NotEqualsOperator(arg, context);
		}

		/// <summary>
		/// False sorts below true; a NullCalculationValue compares like false.
		/// </summary>
		public override int CompareTo(object obj)
		{
			// A null reference sorts below any value, so both true and false return 1 here.
			if (obj == null)
				return 1;

			var other = obj as BoolCalculationValue;

			if (other != null)
				return Value.CompareTo(other.Value);

			// Example: true against a NullCalculationValue is true.CompareTo(false), which is 1.
			if (obj is NullCalculationValue)
				return Value.CompareTo(false);

			throw new ArgumentException("Unable to compare values, object is not BoolCalculationValue");
		}
	}
}
