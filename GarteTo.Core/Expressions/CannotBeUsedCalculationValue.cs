/*
 * A placeholder value of ValueType Null that supports no operation: reading or comparing it throws
 * NotSupportedException.
 */
using System;

namespace GarteTo.Core.Expressions
{
	public class CannotBeUsedCalculationValue : CalculationValue
	{
		internal CannotBeUsedCalculationValue()
			: base(GarteTo.Core.Expressions.ValueType.Null)
		{
		}

		public override object GetValue(ExpressionCalculationContext context)
		{
			throw new NotSupportedException();
		}

		public override int CompareTo(object obj)
		{
			throw new NotSupportedException();
		}
	}
}
