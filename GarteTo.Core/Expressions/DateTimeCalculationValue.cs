/*
 * Holds a DateTime for expressions. Comparison operators apply only when both sides are dates;
 * otherwise they fall back to the base, which gives false or true for equality and an exception
 * for ordering. Arithmetic combines a date with a time span or with another date, and properties
 * expose parts of the date. The getweekofyear member function decodes short text codes into a week
 * rule and a first day of week, then asks the current culture's calendar.
 */
using System;
using System.Globalization;

namespace GarteTo.Core.Expressions
{
	class DateTimeCalculationValue : CalculationValue
	{
		private DateTime _value;

		public DateTime Value
		{
			get { return _value; }
		}

		public DateTimeCalculationValue(DateTime value)
			: base(GarteTo.Core.Expressions.ValueType.Date)
		{
			_value = value;
		}
		
		/// <summary>
		/// Uses the current culture's short date pattern, so the text changes with culture and the
		/// time part is dropped.
		/// </summary>
		public override string ToString()
		{
			return _value.ToShortDateString();
		}

		public override object GetValue(ExpressionCalculationContext context)
		{
			return _value;
		}

		public override CalculationValue EqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			// A direct cast, unlike the As calls in the arithmetic below, so only real date values
			// match here.
			var arg1 = arg as DateTimeCalculationValue;				
			
			if (arg1 != null) return CalculationValue.Create(this.Value == arg1.Value);			
				
			return base.EqualsOperator(arg, context);
		}

		public override CalculationValue GreaterEqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg as DateTimeCalculationValue;
			if (arg1 != null) return CalculationValue.Create(this.Value >= arg1.Value);
			
			return base.GreaterEqualsOperator(arg, context);
		}

		public override CalculationValue GreaterOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg as DateTimeCalculationValue;
			if (arg1 != null) return CalculationValue.Create(this.Value > arg1.Value);
			
			return base.GreaterOperator(arg, context);
		}

		public override CalculationValue LessEqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{			
			var arg1 = arg as DateTimeCalculationValue;
			if (arg1 != null) return CalculationValue.Create(this.Value <= arg1.Value);
			
			return base.LessEqualsOperator(arg, context);
		}

		public override CalculationValue LessOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg as DateTimeCalculationValue;
			if (arg1 != null) return CalculationValue.Create(this.Value < arg1.Value);
						
			return base.LessOperator(arg, context);
		}

		public override CalculationValue NotEqualsOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg as DateTimeCalculationValue;
			
			if (arg1 != null) return CalculationValue.Create(this.Value != arg1.Value);
				
			return base.NotEqualsOperator(arg, context);
		}

		/// <summary>
		/// Date plus time span yields a date. Any other argument goes to the base, where it may
		/// still take the sum through its reverse plus.
		/// </summary>
		public override CalculationValue PlusOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<TimeCalculationValue>();
			if (arg1 != null)
				return CalculationValue.Create(this.Value + arg1.Value);
			
			return base.PlusOperator(arg, context);
		}

		/// <summary>
		/// Two results: date minus time span gives a date, while date minus date gives a time span.
		/// For example, two dates three days apart give a value of three days.
		/// </summary>
		public override CalculationValue MinusOperator(CalculationValue arg, ExpressionCalculationContext context)
		{
			var arg1 = arg.As<TimeCalculationValue>();
			if (arg1 != null) return CalculationValue.Create(this.Value - arg1.Value);

            var arg2 = arg as DateTimeCalculationValue;
            if (arg2 != null) return CalculationValue.Create(this.Value - arg2.Value);

            return base.MinusOperator(arg, context);
		}


		public override bool TryGetValue<T>(out T result)
		{
			if (typeof (T) == typeof (DateTime))
			{
				result = (T) (object) Value;
				return true;
			}

			return base.TryGetValue(out result);
		}

		/// <summary>
		/// Ordering rules: a null reference sorts before every date (returns 1), a date sorts
		/// before a NullCalculationValue (returns -1), and any other type throws.
		/// </summary>
		public override int CompareTo(object obj)
		{
			if (obj == null)
				return 1;

			var other = obj as DateTimeCalculationValue;

			if (other != null)
				return Value.CompareTo(other.Value);

			if (obj is NullCalculationValue)
				return -1;

			throw new ArgumentException("Unable to compare values, object is not DateTimeCalculationValue");
		}

		public override CalculationValue GetProperty(string name)
		{
			// Names match case-insensitively. Day, month and year come back as doubles, date as
			// the same day at midnight, and time as the time-of-day span; unknown names fall
			// through to the base, which returns null.
			switch (name.ToLower())
			{	
				case "day" :
					return CalculationValue.Create((double)Value.Day);
					
				case "month" :
					return CalculationValue.Create((double)Value.Month);
					
				case "year" :
					return CalculationValue.Create((double)Value.Year); 
					
				case "date" :
					return CalculationValue.Create(Value.Date);
					
				case "time" :					
					return CalculationValue.Create(Value.TimeOfDay);
					
				default :
					return base.GetProperty(name);
			}
		}

		public override CalculationValue EvaluateMemberFunction(ExpressionCalculationContext context, string name, CalculationValue[] arguments)
		{
            if (name.ToLower() == "getweekofyear")
                return GetWeekOfYear(context, arguments);

		    return base.EvaluateMemberFunction(context, name, arguments);
		}

        /// <summary>
        /// With no arguments, the rule and first day come from the current UI culture's format.
        /// With two, the first is a week-rule code and the second a day code, both read as strings;
        /// any other count throws. E.g. ("fdw", "mo") means first four-day week starting Monday.
        /// </summary>
        private CalculationValue GetWeekOfYear(ExpressionCalculationContext context, CalculationValue[] arguments)
        {
            if (arguments.Length == 0)
                return GetWeekOfYear(CultureInfo.CurrentUICulture.DateTimeFormat.CalendarWeekRule, CultureInfo.CurrentUICulture.DateTimeFormat.FirstDayOfWeek);
            if (arguments.Length != 2)
                throw new ArgumentException("Incorrect parameters count.");
            return GetWeekOfYear(DecodeWeekRule(arguments[0].GetValueAs<string>(context)), DecodeFirstDayOfWeek(arguments[1].GetValueAs<string>(context)));
        }

	    /// <summary>
	    /// Accepts two-letter English day codes in any case; anything else throws
	    /// InvalidOperationException.
	    /// </summary>
	    private DayOfWeek DecodeFirstDayOfWeek(string calculationValue)
	    {
            switch (calculationValue.ToLower())
            {
                case "mo":
                    return DayOfWeek.Monday;
                case "tu":
                    return DayOfWeek.Tuesday;
                case "we":
                    return DayOfWeek.Wednesday;
                case "th":
                    return DayOfWeek.Thursday;
                case "fr":
                    return DayOfWeek.Friday;
                case "sa":
                    return DayOfWeek.Saturday;
                case "su":
                    return DayOfWeek.Sunday;
                default:
                    throw new InvalidOperationException("Day of week should be one of the following: mo, tu, we, th, fr, sa, su");
            }
        }

        /// <summary>
        /// d means first day, fdw first four-day week and fw first full week, in any case; other
        /// codes throw.
        /// </summary>
        private CalendarWeekRule DecodeWeekRule(string calculationValue)
        {
            switch (calculationValue.ToLower())
            {
                case "d":
                    return CalendarWeekRule.FirstDay;
                case "fdw":
                    return CalendarWeekRule.FirstFourDayWeek;
                case "fw":
                    return CalendarWeekRule.FirstFullWeek;
                default:
                    throw new InvalidOperationException("Week rule should be one of the following: d, fdw, fw (where d - first day, fdw - first four day week, fw - first full week)");
            }
        }

        /// <summary>
        /// The week number comes from the current culture's calendar and is returned as a double
        /// value.
        /// </summary>
        private CalculationValue GetWeekOfYear(CalendarWeekRule calendarWeekRule, DayOfWeek firstDayOfWeek)
        {
            return CalculationValue.Create((double) CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(Value, calendarWeekRule, firstDayOfWeek));
        }
	}
}
