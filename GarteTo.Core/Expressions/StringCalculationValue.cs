/*
 * Gives text operands their behaviour when an expression is evaluated. Joining never fails: plus
 * and concat take the other operand's ToString whatever its type. Equality and ordering handle
 * only another text and leave every other operand to the base class. All four ordering operators
 * go through CompareTo, so they agree with how these values sort.
 */
using System;

namespace GarteTo.Core.Expressions
{
	/// <summary>
	/// Holds a text. Plus and concat join any value to it by its text form, on either side of a
	/// plus; a null operand counts as the empty text.
	/// </summary>
	class StringCalculationValue : CalculationValue
	{
		/// <summary>
		/// Set once in the constructor and never changed; operators return new values.
		/// </summary>
		private string _value;

		public string Value
		{
			get { return _value; }
		}

		public StringCalculationValue(string value)
			: base(GarteTo.Core.Expressions.ValueType.String)
		{
			_value = value;
		}

		public override string ToString()
		{
			return _value;
		}

		public override object GetValue(ExpressionCalculationContext context)
		{
			return _value;
		}

		public override bool TryGetValue<T>(out T result)
		{
			if (typeof(T) == typeof(string))
			{
				result = (T)(object)Value;
				return true;
			}

			return base.TryGetValue(out result);
		}

		/// <summary>
		/// Never falls back to the base class, so a text on the left of plus always yields text.
		/// For example, "n=" + 5 gives "n=" followed by the number's text form.
		/// </summary>
		public override CalculationValue PlusOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			return CalculationValue.Create(Value + arg.ToString());
		}

		/// <summary>
		/// Tells callers that ReversePlusOperator is available for the case where this text is the
		/// right operand of plus.
		/// </summary>
		public override bool SupportsReversePlusOperator()
		{
			return true;
		}

		public override CalculationValue ReversePlusOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			// Keeps the operand order: the other value's text comes first, so 5 + "x" puts the
			// number's text before "x".
			return CalculationValue.Create(arg.ToString() + Value);
		}

		public override CalculationValue ConcatOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			// Gives the same result as PlusOperator, so with a text on the left, & and + agree.
			return CalculationValue.Create(Value + arg.ToString());
		}

		public override CalculationValue EqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<StringCalculationValue>();
			if (arg1 != null) return CalculationValue.Create(Value == arg1.Value);

			return base.EqualsOperator(arg, context);
		}

		public override CalculationValue NotEqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<StringCalculationValue>();
			if (arg1 != null) return CalculationValue.Create(Value != arg1.Value);

			return base.NotEqualsOperator(arg, context);
		}

		public override CalculationValue GreaterEqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<StringCalculationValue>();
			// Goes through CompareTo, so the result follows the current culture's ordering of the
			// two texts.
			if (arg1 != null) return CalculationValue.Create(CompareTo(arg1) >= 0);

			return base.GreaterEqualsOperator(arg, context);
		}

		public override CalculationValue GreaterOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<StringCalculationValue>();
			if (arg1 != null) return CalculationValue.Create(CompareTo(arg1) > 0);

			return base.GreaterOperator(arg, context);
		}

		public override CalculationValue LessEqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<StringCalculationValue>();
			if (arg1 != null) return CalculationValue.Create(CompareTo(arg1) <= 0);

			return base.LessEqualsOperator(arg, context);
		}

		public override CalculationValue LessOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<StringCalculationValue>();
			if (arg1 != null) return CalculationValue.Create(CompareTo(arg1) < 0);

			return base.LessOperator(arg, context);
		}

		/// <summary>
		/// Culture-sensitive order; a NullCalculationValue compares like the empty text.
		/// </summary>
		public override int CompareTo(object obj)
		{
			if (obj == null)
				return 1;

			var other = obj as StringCalculationValue;

			if (other != null)
				return String.Compare(Value, other.Value);

			if (obj is NullCalculationValue)
				return String.Compare(Value, String.Empty);

			throw new ArgumentException("Unable to compare values, object is not StringCalculationValue");
		}
	}
}
