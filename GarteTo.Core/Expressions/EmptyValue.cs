/*
 * Supplies one shared placeholder for a missing value that turns into a fixed default for each
 * supported type: false, the empty string, TimeSpan.Zero, DateTime.MinValue or 0. Explicit
 * operators handle typed casts, while CanCastTo and To serve generic callers. Both generic methods
 * cover the same five types, so To does not throw once CanCastTo has returned true.
 */
using System;

namespace GarteTo.Core.Expressions
{
	internal class EmptyValue
	{
		private static EmptyValue _value = new EmptyValue();

		public static EmptyValue Value
		{
			get { return _value; }
		}

		public override string ToString()
		{
			return String.Empty;
		}

		public static explicit operator double(EmptyValue value)
		{
			return 0d;
		}

		public static explicit operator DateTime(EmptyValue value)
		{
			return DateTime.MinValue;
		}

		public static explicit operator string(EmptyValue value)
		{
			return String.Empty;
		}

		public static explicit operator TimeSpan(EmptyValue value)
		{
			return TimeSpan.Zero;
		}

		public static explicit operator bool(EmptyValue value)
		{
			return false;
		}

		public bool CanCastTo<T>()
		{
			return typeof(T) == typeof(bool) || typeof(T) == typeof(string) || typeof(T) == typeof(TimeSpan) || typeof(T) == typeof(DateTime) || typeof(T) == typeof(double);
		}

		public T To<T>()
		{
			// The (T)(object) cast boxes the default and unboxes it as T, because a generic T
			// cannot be cast to directly.
			if (typeof(T) == typeof(bool))
			{
				return (T)(object)false;
			}
			if (typeof(T) == typeof(string))
			{
				return (T)(object)string.Empty;
			}
			if (typeof(T) == typeof(TimeSpan))
			{
				return (T)(object)TimeSpan.Zero;
			}
			if (typeof(T) == typeof(DateTime))
			{
				return (T)(object)DateTime.MinValue;
			}
			if (typeof(T) == typeof(double))
			{
				return (T)(object)0d;
			}
			// Every other T, object included, ends here.
			throw new InvalidCastException();
		}
	}
}
