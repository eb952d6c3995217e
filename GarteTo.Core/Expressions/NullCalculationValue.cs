/*
 * Models a missing value in expression evaluation. Converting it yields the EmptyValue defaults,
 * and As gives calculation values holding those same defaults. Arithmetic mostly passes the other
 * operand through or yields null again, and logic treats null as false. Ordering comparisons treat
 * two nulls as equal and otherwise hand the question to the other operand with the direction
 * mirrored.
 */
using System;

namespace GarteTo.Core.Expressions
{
	public class NullCalculationValue : CalculationValue
	{
		public NullCalculationValue()
			:
			base(ValueType.Null)
		{
		}

		public override string ToString()
		{
			return string.Empty;
		}

		public override object GetValue(ExpressionCalculationContext context)
		{
			return EmptyValue.Value;
		}

		public override int CompareTo(object obj)
		{
			DoubleCalculationValue value = obj as DoubleCalculationValue;
			// Another null or an EmptyValue ranks equal. A double ranks by reversing its own
			// comparison with 0.0, so against it null sorts as 0. Anything else ranks null lower.
			if (obj == null || obj is EmptyValue || obj is NullCalculationValue)
			{
				return 0;
			}
			if (value != null)
			{
				return (-1) * value.CompareTo(CalculationValue.Create(0.0));
			}
			return -1;
		}

		public override CalculationValue GetProperty(string name)
		{
			// Any property of null is null itself, so a property chain on a null value stays null
			// instead of failing.
			return this;
		}

		public override CalculationValue AndOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			// Null counts as false, so AND is false whatever the other operand is.
			return CalculationValue.Create(false);
		}

		public override bool TryGetValue<T>(out T result)
		{
			// Only the five types EmptyValue handles are answered here; other types go to the base
			// class.
			if (EmptyValue.Value.CanCastTo<T>())
			{
				result = EmptyValue.Value.To<T>();
				return true;
			}
			return base.TryGetValue<T>(out result);
		}

		public override CalculationValue ConcatOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			return arg;
		}

		public override CalculationValue DivideOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			return new NullCalculationValue();
		}

		public override CalculationValue PowerOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			return new NullCalculationValue();
		}

		/// <summary>
		/// For a non-null operand the comparison is handed to that operand with the arguments
		/// swapped and the comparison mirrored, so its own null handling decides.
		/// </summary>
		public override CalculationValue EqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			if (arg is NullCalculationValue)
			{
				return CalculationValue.Create(true);
			}
			return arg.EqualsOperator(this, context);
		}

		public override CalculationValue GreaterEqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			if (arg is NullCalculationValue)
			{
				return CalculationValue.Create(true);
			}
			// null >= x is the same question as x <= null, so the other operand decides with the
			// reversed operator.
			return arg.LessEqualsOperator(this, context);
		}

		public override CalculationValue GreaterOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			if (arg is NullCalculationValue)
			{
				return CalculationValue.Create(false);
			}
			return arg.LessOperator(this, context);
		}

		public override CalculationValue LessEqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			if (arg is NullCalculationValue)
			{
				return CalculationValue.Create(true);
			}
			return arg.GreaterEqualsOperator(this, context);
		}

		public override CalculationValue LessOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			if (arg is NullCalculationValue)
			{
				return CalculationValue.Create(false);
			}
			return arg.GreaterOperator(this, context);
		}

		public override CalculationValue MinusOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			// null - x is treated as 0 - x, so the result is the other operand's unary minus.
			return arg.UnaryMinusOperator(context);
		}

		public override CalculationValue ModOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			return this;
		}

		public override CalculationValue MultiplyOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			// Multiplication absorbs: null * x returns this same null instance.
			return this;
		}

		public override CalculationValue NotEqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			if (arg is NullCalculationValue)
			{
				return CalculationValue.Create(false);
			}
			// Any non-null operand counts as different, even 0 or an empty string.
			return CalculationValue.Create(true);
		}

		public override CalculationValue NotOperator(ExpressionCalculationContext context)
		{
			return CalculationValue.Create(true);
		}

		public override CalculationValue OrOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			// With a bool operand the result is that bool: null OR true is true, and null OR false
			// is false.
			BoolCalculationValue value = arg as BoolCalculationValue;
			if (value != null)
			{
				return CalculationValue.Create(value.Value);
			}
			return base.OrOperator(arg, context);
		}

		public override CalculationValue PlusOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			// Null acts as zero for addition: null + x returns x itself.
			return arg;
		}

		public override CalculationValue UnaryMinusOperator(ExpressionCalculationContext context)
		{
			return this;
		}

		public override T As<T>()
		{
			object value = null;

			// Each supported wrapper type gets a new instance holding the default EmptyValue
			// supplies; other types fall to the base class.
			if (typeof(T) == typeof(DoubleCalculationValue))
			{
				value = new DoubleCalculationValue(0);
			}
			if (typeof(T) == typeof(BoolCalculationValue))
			{
				value = new BoolCalculationValue(false);
			}
			if (typeof(T) == typeof(DateTimeCalculationValue))
			{
				value = new DateTimeCalculationValue(DateTime.MinValue);
			}
			if (typeof(T) == typeof(StringCalculationValue))
			{
				value = new StringCalculationValue(string.Empty);
			}
			if (typeof(T) == typeof(TimeCalculationValue))
			{
				value = new TimeCalculationValue(TimeSpan.Zero);
			}

			if (value != null)
			{
				return (T)value;
			}

			return base.As<T>();
		}
	}
}
