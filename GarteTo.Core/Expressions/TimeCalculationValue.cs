/*
 * Gives time-span operands their behaviour when an expression is evaluated: adding and subtracting
 * spans, negation, equality and ordering. Each binary operator handles only another time span and
 * hands every other operand to the base class. Comparisons compare the TimeSpan values directly,
 * which is the same as comparing their tick counts.
 */
using System;

namespace GarteTo.Core.Expressions
{
	/// <summary>
	/// Holds a time span; a null operand counts as zero. Built-in functions test for this exact
	/// type, so it must not be subclassed.
	/// </summary>
	class TimeCalculationValue : CalculationValue
	{
		/// <summary>
		/// Set once in the constructor; every operator returns a new value instead of changing this
		/// one.
		/// </summary>
		private TimeSpan _value;

		public TimeSpan Value
		{
			get { return _value; }
		}

		public TimeCalculationValue(TimeSpan value)
			: base(GarteTo.Core.Expressions.ValueType.Time)
		{
			_value = value;
		}

		public override string ToString()
		{
			// Uses TimeSpan's default text form: one day and two hours gives 1.02:00:00, and a
			// negative span starts with a minus.
			return _value.ToString();
		}

		public override object GetValue(ExpressionCalculationContext context)
		{
			return _value;
		}

		public override bool TryGetValue<T>(out T result)
		{
			if (typeof(T) == typeof(TimeSpan))
			{
				result = (T)(object)Value;
				return true;
			}

			return base.TryGetValue(out result);
		}

		public override CalculationValue PlusOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<TimeCalculationValue>();
			// Example: 01:30 + 00:45 gives 02:15. TimeSpan addition throws OverflowException when
			// the sum leaves the TimeSpan range.
			if (arg1 != null) return CalculationValue.Create(Value + arg1.Value);

			return base.PlusOperator(arg, context);
		}

		public override CalculationValue MinusOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<TimeCalculationValue>();
			// Example: 00:45 - 01:30 gives -00:45, a negative span rather than an error.
			if (arg1 != null) return CalculationValue.Create(Value - arg1.Value);

			return base.MinusOperator(arg, context);
		}

		public override CalculationValue UnaryMinusOperator(ExpressionCalculationContext context)
		{
			// Negating TimeSpan.MinValue overflows and throws OverflowException; every other span
			// negates exactly.
			return CalculationValue.Create(-Value);
		}

		public override CalculationValue EqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<TimeCalculationValue>();
			if (arg1 != null) return CalculationValue.Create(Value == arg1.Value);

			return base.EqualsOperator(arg, context);
		}

		public override CalculationValue NotEqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<TimeCalculationValue>();
			if (arg1 != null) return CalculationValue.Create(Value != arg1.Value);

			return base.NotEqualsOperator(arg, context);
		}

		public override CalculationValue GreaterEqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<TimeCalculationValue>();
			// Only time spans are ordered here; comparing a time span with any other kind of value
			// is left to the base class.
			if (arg1 != null) return CalculationValue.Create(Value >= arg1.Value);

			return base.GreaterEqualsOperator(arg, context);
		}

		public override CalculationValue GreaterOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<TimeCalculationValue>();
			if (arg1 != null) return CalculationValue.Create(Value > arg1.Value);

			return base.GreaterOperator(arg, context);
		}

		public override CalculationValue LessEqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<TimeCalculationValue>();
			if (arg1 != null) return CalculationValue.Create(Value <= arg1.Value);

			return base.LessEqualsOperator(arg, context);
		}

		public override CalculationValue LessOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<TimeCalculationValue>();
			if (arg1 != null) return CalculationValue.Create(Value < arg1.Value);

			return base.LessOperator(arg, context);
		}

		/// <summary>
		/// A NullCalculationValue compares like zero.
		/// </summary>
		public override int CompareTo(object obj)
		{
			if (obj == null)
				return 1;

			var other = obj as TimeCalculationValue;

			if (other != null)
				return Value.CompareTo(other.Value);

			// Example: a negative span compares below a NullCalculationValue, and a zero span
			// compares equal to it.
			if (obj is NullCalculationValue)
				return Value.CompareTo(TimeSpan.Zero);

			throw new ArgumentException("Unable to compare values, object is not TimeCalculationValue");
		}
	}
}
