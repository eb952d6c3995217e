/*
 * Gives function implementations indexed access to their evaluated arguments and turns conversion
 * failures into errors that name the function. Each index access hands out a new wrapper. The
 * wrapper keeps the function name and the argument's position, so a failed conversion is reported
 * against that exact argument.
 */
namespace GarteTo.Core.Expressions
{
	internal class FunctionsParametersSet
	{
		private ExpressionCalculationContext _context;
		private string _functionName;
		CalculationValue[] _values;

		public FunctionsParametersSet(ExpressionCalculationContext context, string functionName, CalculationValue[] values)
		{
			this._context = context;
			this._functionName = functionName;
			this._values = values;
		}

		public FunctionParameterWrap this[int index]
		{
			get
			{
				// Reading past the supplied arguments means the call had too few, so this raises a
				// parameter-count error rather than IndexOutOfRangeException.
				if (index >= _values.Length)
				{
					throw _context.ExpressionExceptionBuilder.FunctionHasInvalidParameterCount(_functionName);
				}
				return new FunctionParameterWrap(_context, _functionName, index, _values[index]);
			}
		}

		public int Length { get { return _values.Length; } }

	}

	internal class FunctionParameterWrap
	{
		private ExpressionCalculationContext _context;
		private string _functionName;
		private int _parameterIndex;
		private CalculationValue _value;

		public FunctionParameterWrap(ExpressionCalculationContext context, string functionName, int parameterIndex, CalculationValue value)
		{
			this._context = context;
			this._functionName = functionName;
			this._parameterIndex = parameterIndex;
			this._value = value;
		}

		public T AsValueOf<T>()
		{
			try
			{
				return _value.GetValueAs<T>(_context);
			}
			catch (Exceptions.CalculateException)
			{
				// The index is 0-based but the reported position is 1-based: a bad argument at
				// index 0 is reported as parameter 1.
				throw _context.ExpressionExceptionBuilder.FunctionParameterHasInvalidType(_functionName, _parameterIndex + 1, typeof(T));
			}
		}

		public T GetValueAs<T>() where T : class
		{
			try
			{
				return _value.CastValueAs<T>(_context);
			}
			catch (Exceptions.CalculateException)
			{
				throw _context.ExpressionExceptionBuilder.FunctionParameterHasInvalidType(_functionName, _parameterIndex + 1, typeof(T));
			}
		}

		public CalculationValue Value
		{
			get
			{
				return _value;
			}
		}
	}
}
