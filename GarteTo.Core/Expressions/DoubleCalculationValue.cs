/*
 * Holds a double for expressions. Each binary operator reads its argument through the virtual As
 * and applies ordinary IEEE double arithmetic or comparison. Other argument types go to the base,
 * which throws or, for equality, answers false or true. TryGetValue can yield a double or a
 * truncated int, and CompareTo treats a NullCalculationValue as zero.
 */
using System;

namespace GarteTo.Core.Expressions
{
	class DoubleCalculationValue : CalculationValue
	{
		private double _value;

		public double Value
		{
			get { return _value; }
		}

		public DoubleCalculationValue(double value)
			: base(GarteTo.Core.Expressions.ValueType.Double)
		{
			_value = value;
		}
		
		/// <summary>
		/// Formats with the current culture, so the decimal separator can differ between machines.
		/// </summary>
		public override string ToString()
		{
			return _value.ToString();
		}

		public override object GetValue(ExpressionCalculationContext context)
		{
			return _value;
		}

		public override bool TryGetValue<T>(out T result)
		{
			if (typeof (T) == typeof (double))
			{
				result = (T) (object) Value;
				return true;
			}

			// The cast truncates toward zero: 2.7 yields 2 and -2.7 yields -2.
			if (typeof(T) == typeof(int))
			{
				result = (T) (object) (int) Value;
				return true;
			}

			return base.TryGetValue(out result);
		}

		public override CalculationValue DivideOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<DoubleCalculationValue>();
						
			if (arg1 == null) return base.DivideOperator(arg, context);
			
			// Division by zero does not throw: 1/0 gives positive infinity and 0/0 gives NaN.
			return CalculationValue.Create(this.Value / arg1.Value);
		}

		public override CalculationValue PowerOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<DoubleCalculationValue>();			
			
			if (arg1 == null) return base.PowerOperator(arg, context);
			
			// E.g. 2 and 10 give 1024; a negative base with a fractional exponent gives NaN.
			return CalculationValue.Create(Math.Pow(Value, arg1.Value));
		}

		public override CalculationValue EqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<DoubleCalculationValue>();
			// Plain double equality, so NaN never equals itself, and values that differ only by
			// rounding, such as 0.1+0.2 and 0.3, are unequal.
			if (arg1 != null) return CalculationValue.Create(Value == arg1.Value);
			
			return base.EqualsOperator(arg, context);
		}

		public override CalculationValue GreaterEqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<DoubleCalculationValue>();
			if (arg1 != null) return CalculationValue.Create(this.Value >= arg1.Value);
			
			return base.GreaterEqualsOperator(arg, context);
		}
		
		public override CalculationValue GreaterOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<DoubleCalculationValue>();
			
			if (arg1 != null) return CalculationValue.Create(this.Value > arg1.Value);
						
			return base.GreaterOperator(arg, context);
		}

		public override CalculationValue LessEqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<DoubleCalculationValue>();
			if (arg1 != null) return CalculationValue.Create(this.Value <= arg1.Value);
			return base.LessEqualsOperator(arg, context);
		}

		public override CalculationValue LessOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<DoubleCalculationValue>();
			if (arg1 != null) return CalculationValue.Create(this.Value < arg1.Value);
						
			return base.LessOperator(arg, context);			
		}

		public override CalculationValue MinusOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<DoubleCalculationValue>();
			if (arg1 != null) return CalculationValue.Create(this.Value - arg1.Value);
			
			return base.MinusOperator(arg, context);
		}

		public override CalculationValue MultiplyOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<DoubleCalculationValue>();
			if (arg1 != null) return CalculationValue.Create(this.Value * arg1.Value);
			
			return base.MultiplyOperator(arg, context);
		}

		public override CalculationValue NotEqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<DoubleCalculationValue>();			
			// Negating == keeps this consistent with EqualsOperator: NaN compared with NaN gives
			// true here.
			if (arg1 != null) return CalculationValue.Create(!(this.Value == arg1.Value));
			
			return base.NotEqualsOperator(arg, context);
		}

		public override CalculationValue PlusOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<DoubleCalculationValue>();
			// Non-double arguments go to the base, which lets the argument take over through its
			// reverse plus if it supports one.
			if (arg1 != null) return CalculationValue.Create(this.Value + arg1.Value);
			
			return base.PlusOperator(arg, context);
		}

		public override CalculationValue UnaryMinusOperator(ExpressionCalculationContext context)
		{
			// Negation needs no argument check and always succeeds.
			return CalculationValue.Create(-this.Value);			
		}

		public override CalculationValue ModOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<DoubleCalculationValue>();
			// The result takes the dividend's sign: -7 mod 3 gives -1, and any value mod 0 gives
			// NaN.
			if (arg1 != null) return CalculationValue.Create(this.Value % arg1.Value);
			
			return base.ModOperator(arg, context);
		}

		public override int CompareTo(object obj)
		{
			if (obj == null)
				return 1;

			var other = obj as DoubleCalculationValue;

			if (other != null)
				return Value.CompareTo(other.Value);

			// A NullCalculationValue orders as zero: 5 returns 1, -3 returns -1 and 0 returns 0. A
			// null reference sorts below every double, and any other type throws.
			if (obj is NullCalculationValue)
				return Value.CompareTo(0d);

			throw new ArgumentException("Unable to compare values, object is not DoubleCalculationValue");
		}
	}
}
