/*
 * Defines the base of the expression value hierarchy. Each concrete value fixes its ValueType at
 * construction, exposes its raw CLR value through GetValue, and answers operator calls. By default
 * those calls fail through the context's exception builder. Subclasses override only the operators
 * their type supports: they usually match the argument's type first and fall back to these base
 * versions for anything else. Static factories map CLR types such as double, bool, DateTime and
 * TimeSpan onto their value classes, so callers need not construct subclasses themselves.
 * Conversion goes either through TryGetValue, which is typed, or through GetValue plus a reference
 * cast.
 */
using System;

namespace GarteTo.Core.Expressions
{
	/// <summary> Abstract value. </summary>
	public abstract class CalculationValue: IComparable
	{
		public abstract object GetValue(ExpressionCalculationContext context);

		public abstract int CompareTo(object obj);

		#region Operators

		/// <summary>
		/// Set once here. The private setter keeps ValueType fixed for the value's lifetime, and
		/// the default operators report it in their exceptions.
		/// </summary>
		public CalculationValue(ValueType valueType)
		{
			ValueType = valueType;
		}
		
		public ValueType ValueType
		{
            get; private set;
		}
		
		public virtual CalculationValue AndOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			// Default for unsupported operators: the builder supplies the exception and this
			// method throws it, naming both operand types so the message shows which pairing
			// failed.
			throw context.ExpressionExceptionBuilder.CannotPerformOperator(ValueType, arg.ValueType);
		}

		public virtual CalculationValue GreaterEqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			throw context.ExpressionExceptionBuilder.CannotPerformOperator(ValueType, arg.ValueType);
		}

		public virtual CalculationValue GreaterOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			throw context.ExpressionExceptionBuilder.CannotPerformOperator(ValueType, arg.ValueType);
		}

		public virtual CalculationValue LessEqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			throw context.ExpressionExceptionBuilder.CannotPerformOperator(ValueType, arg.ValueType);
		}

		public virtual CalculationValue LessOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			throw context.ExpressionExceptionBuilder.CannotPerformOperator(ValueType, arg.ValueType);
		}

		public virtual CalculationValue OrOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			throw context.ExpressionExceptionBuilder.CannotPerformOperator(ValueType, arg.ValueType);
		}

		public virtual CalculationValue NotOperator(ExpressionCalculationContext context)
		{
			throw context.ExpressionExceptionBuilder.CannotPerformOperator(ValueType);
		}

		/// <summary>
		/// Reached when a subclass could not match the argument's type, so mismatched types compare
		/// unequal instead of throwing; e.g. a double compared with a date gives false.
		/// </summary>
		public virtual CalculationValue EqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			// это значения различных типов, следует вернуть false
			return Create(false);
		}
		
		public virtual CalculationValue NotEqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			// это значения различных типов, следует вернуть true
			return Create(true);
		}
		
		/// <summary>
		/// Lets the right-hand operand claim a plus that its left operand does not handle;
		/// PlusOperator checks this before giving up.
		/// </summary>
		public virtual bool SupportsReversePlusOperator()
		{
			return false;
		}
		
		public virtual CalculationValue ReversePlusOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			throw context.ExpressionExceptionBuilder.CannotPerformOperator(ValueType, arg.ValueType);
		}

		/// <summary>
		/// Double dispatch: for a + b where a has no handling for b's type,
		/// b.ReversePlusOperator(a) is tried when b opts in, with a passed as the argument;
		/// otherwise both types are reported in the exception.
		/// </summary>
		public virtual CalculationValue PlusOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			if (arg.SupportsReversePlusOperator())
				return arg.ReversePlusOperator(this, context);

			throw context.ExpressionExceptionBuilder.CannotPerformOperator(ValueType, arg.ValueType);
		}

		public virtual CalculationValue MinusOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			throw context.ExpressionExceptionBuilder.CannotPerformOperator(ValueType, arg.ValueType);
		}

		public virtual CalculationValue DivideOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			throw context.ExpressionExceptionBuilder.CannotPerformOperator(ValueType, arg.ValueType);
		}

		public virtual CalculationValue PowerOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			throw context.ExpressionExceptionBuilder.CannotPerformOperator(ValueType, arg.ValueType);
		}

		public virtual CalculationValue MultiplyOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			throw context.ExpressionExceptionBuilder.CannotPerformOperator(ValueType, arg.ValueType);
		}	

		public virtual CalculationValue UnaryMinusOperator(ExpressionCalculationContext context)
		{
			throw context.ExpressionExceptionBuilder.CannotPerformOperator(ValueType);
		}

		public virtual CalculationValue ModOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			throw context.ExpressionExceptionBuilder.CannotPerformOperator(ValueType);
		}

		public virtual CalculationValue ConcatOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			throw context.ExpressionExceptionBuilder.CannotPerformOperator(ValueType, arg.ValueType);
		}

		/// <summary>
		/// The base conversion always fails with default(T). Subclasses override it for the CLR
		/// types they can produce, so GetValueAs succeeds only where a subclass opts in.
		/// </summary>
		public virtual bool TryGetValue<T>(out T result)
		{
			result = default(T);
			return false;
		}

		/// <summary>
		/// Typed conversion through TryGetValue; a false result becomes a CanNotConvert exception
		/// naming this value's type and T, instead of returning a default.
		/// </summary>
		public T GetValueAs<T>(ExpressionCalculationContext context)
		{
			T result;
			if (TryGetValue(out result))
				return result;

			throw context.ExpressionExceptionBuilder.CanNotConvert(ValueType, typeof(T)); 
		}

		/// <summary>
		/// Unlike GetValueAs, this takes the boxed raw value and applies a reference cast, so a
		/// null raw value and a value of another type both end in CanNotConvert; e.g. a double
		/// value cast to string throws.
		/// </summary>
		public T CastValueAs<T>(ExpressionCalculationContext context)
			where T: class
		{
			var result = GetValue(context) as T;
			if (result != null)
				return result;

			throw context.ExpressionExceptionBuilder.CanNotConvert(ValueType, typeof(T)); 
		}

		/// <summary>
		/// Virtual, so a subclass can present itself as another value class. The operator overrides
		/// use it to test the argument's type, and the default returns null when this is not a T.
		/// </summary>
		public virtual T As<T>()
			where T: CalculationValue
		{
			return this as T;
		}
		#endregion

		#region Factory functions
		
		public static CalculationValue Create(string value)
		{
			return new StringCalculationValue(value);
		}
		
		public static ValueType GetStringValueType()
		{
			return GarteTo.Core.Expressions.ValueType.String;
		}

		public static CalculationValue Create(double value)
		{
			return new DoubleCalculationValue(value);
		}
		
		public static ValueType GetDoubleValueType()
		{
			return GarteTo.Core.Expressions.ValueType.Double;			
		}

		public static CalculationValue Create(DateTime value)
		{
			return new DateTimeCalculationValue(value);
		}

		public static ValueType GetDateTimeValueType()
		{
			return GarteTo.Core.Expressions.ValueType.Date;			
		}

		public static CalculationValue Create(bool value)
		{
			return new BoolCalculationValue(value);
		}

		public static ValueType GetBoolValueType()
		{
			return GarteTo.Core.Expressions.ValueType.Bool;
		}
		
		public static CalculationValue Create(TimeSpan value)
		{
			return new TimeCalculationValue(value);
		}
		
		public static ValueType GetTimeSpanValueType()
		{
			return GarteTo.Core.Expressions.ValueType.Time;			
		}
		
		public static CalculationValue Create(IComplexValue value)
		{
			return new ComplexCalculationValue (value);
		}
		
		public static ValueType GetComplexValueType()
		{
			return GarteTo.Core.Expressions.ValueType.Complex;			
		}
		
		public static CalculationValue CreateNull()
		{
			return new NullCalculationValue();
		}

		public static CalculationValue CreateCannotBeUsed()
		{
			return new CannotBeUsedCalculationValue();
		}
		
		public static ValueType GetErrorValueType()
		{
			return GarteTo.Core.Expressions.ValueType.Error;
		}
		#endregion

		/// <summary>
		/// Null signals an unknown property. Subclasses add their own names and fall back here, so
		/// callers must handle null.
		/// </summary>
		public virtual CalculationValue GetProperty(string name)
		{
			return null;
		}

		/// <summary>
		/// Matches the name case-insensitively via ToLower. Only tostring is known here, and it
		/// returns this value's ToString as a string value; any other name gives null.
		/// </summary>
		public virtual CalculationValue EvaluateMemberFunction(ExpressionCalculationContext context, string name, CalculationValue[] arguments)
		{
            if (name.ToLower() == "tostring")
                return Create(ToString());

		    return null;
		}

		/// <summary>
		/// Forwards the table, column, row id and delayed type unchanged to the load-delayed value
		/// class.
		/// </summary>
		public static CalculationValue CreateLoadDelayed(string tableName, string columnName, string rowId, DelayedValueType valueType)
		{
			return new LoadDelayedCalculationValue(tableName, columnName, rowId, valueType);
		}
	}
}
