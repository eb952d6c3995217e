/*
 * Supplies the built-in functions of the expression language through a static table that maps each
 * lowercase name to an IFunction object; the table is filled once in the static constructor. Each
 * implementation has two independent entry points. PredictType works on PredictedType values
 * before evaluation: it checks parameter count and types and returns a result type or an
 * ErrorPredictedType. Evaluate computes a CalculationValue from a FunctionsParametersSet at run
 * time. Each PredictType starts with CheckFunctionParameters, and several Evaluate methods turn
 * library range or argument exceptions into CalculateException so they reach callers as
 * calculation errors.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using GarteTo.Core.Expressions.TypePrediction;

namespace GarteTo.Core.Expressions {
    /// <summary>
    /// Outside code can reach the nested private implementations only as IFunction objects returned
    /// by GetFunction. The class itself keeps no per-call state; everything shared is static.
    /// </summary>
    internal class BuiltInFunctions {
        /// <summary>
        /// This dictionary uses the default comparer, so lookups are ordinal and case-sensitive.
        /// Every key is lowercase, so a caller that passes "Sin" gets no match unless it lowercases
        /// the name first.
        /// </summary>
        static private Dictionary<string, IFunction> funcs = new Dictionary<string, IFunction>();

        /// <summary>
        /// The runtime runs this static constructor before the first access to any static member,
        /// so the table is complete before GetFunction or FuncsKeys can read it.
        /// </summary>
        static BuiltInFunctions() {
            funcs["if"] = new IfImplementation();
            funcs["format"] = new FormatFunction();
            funcs["buildstring"] = new BuildStringFunction();
            funcs["sin"] = new SinFunction();
            funcs["cos"] = new CosFunction();
            funcs["tan"] = new TanFunction();
            funcs["atan"] = new AtanFunction();
            funcs["atan2"] = new Atan2Function();
            funcs["sqr"] = new SqrFunction();
            funcs["sqrt"] = new SqrtFunction();
            funcs["log"] = new LogFunction();
            funcs["exp"] = new ExpFunction();
            funcs["sign"] = new SignFunction();
            funcs["abs"] = new AbsFunction();
            funcs["round"] = new RoundFunction();
            funcs["switch"] = new SwitchImplementation();
            funcs["floor"] = new FloorFunction();
            funcs["ceiling"] = new CeilingFunction();
            funcs["isnull"] = new IsNullOrEmptyFunction();
            funcs["getmonth"] = new GetMonthFunction();
            funcs["getdayofweek"] = new GetDayOfWeekFunction();
            funcs["getquarter"] = new GetQuarterFunction();
            funcs["adddays"] = new AddDaysFunction();
            funcs["addhours"] = new AddHoursFunction();
            funcs["addminutes"] = new AddMinutesFunction();
            funcs["addmonths"] = new AddMonthsFunction();
            funcs["addseconds"] = new AddSecondsFunction();
            funcs["addyears"] = new AddYearsFunction();
            funcs["getdate"] = new GetDateFunction();
            funcs["getdays"] = new GetDaysFunction();
            funcs["getdayofmonth"] = new GetDayOfMonthFunction();
            funcs["getdayofyear"] = new GetDayOfYearFunction();
            funcs["gethour"] = new GetHourFunction();
            funcs["getminute"] = new GetMinuteFunction();
            funcs["getsecond"] = new GetSecondFunction();
            // These plural names are aliases. They create new instances of the same classes as
            // gethour, getminute and getsecond, so both spellings behave identically, including
            // the TimeSpan branch.
            funcs["gethours"] = new GetHourFunction();
            funcs["getminutes"] = new GetMinuteFunction();
            funcs["getseconds"] = new GetSecondFunction();
            funcs["gettotalhours"] = new GetTotalHourFunction();
            funcs["gettotalminutes"] = new GetTotalMinuteFunction();
            funcs["gettotalseconds"] = new GetTotalSecondFunction();
            funcs["getyear"] = new GetYearFunction();
            funcs["parsedate"] = new ParseDateFunction();
            funcs["getnow"] = new GetNowFunction();
            // The class behind this key is FormatDate, without the Function suffix used elsewhere,
            // so search for that exact name when tracing formatdate.
            funcs["formatdate"] = new FormatDate();

            // These string conversions use the current culture, except todatetimestring, which
            // writes the fixed DateTimeFormat pattern.
            funcs["toshortdatestring"] = new ToShortDateStringFunction();
            funcs["toshorttimestring"] = new ToShortTimeStringFunction();
            funcs["todatetimestring"] = new ToDateTimeStringFunction();
            funcs["concat"] = new ConcatFunction();
            funcs["indexof"] = new IndexOfFunction();
            funcs["insert"] = new InsertFunction();
            funcs["length"] = new LengthFunction();
            funcs["padleft"] = new PadLeftFunction();
            funcs["padright"] = new PadRightFunction();
            funcs["remove"] = new RemoveFunction();
            funcs["replace"] = new ReplaceFunction();
            funcs["substring"] = new SubstringFunction();
            funcs["tolower"] = new ToLowerFunction();
            funcs["toupper"] = new ToUpperFunction();
            funcs["trim"] = new TrimFunction();
            funcs["trimend"] = new TrimEndFunction();
            funcs["trimstart"] = new TrimStartFunction();
            funcs["regismatch"] = new RegIsMatchFunction();
            funcs["regreplace"] = new RegReplaceFunction();
            funcs["getmonthname"] = new GetMonthNameFunction();
            funcs["getdayofweekname"] = new GetDayOfWeekNameFunction();
        }

        /// <summary>
        /// Cache behind FuncsKeys. It stays null until the first read of the property and then
        /// holds the list built from the table.
        /// </summary>
        private static List<string> _funcsKeys;
        /// <summary>
        /// The list is built on first access by copying the dictionary keys and is then returned as
        /// the same instance on every later call, so all callers share one list. Because the table
        /// is only filled in the static constructor, the copy contains every registered name.
        /// </summary>
        internal static List<string> FuncsKeys {
            get {
                if (_funcsKeys != null) {
                    return _funcsKeys;
                }

                _funcsKeys = new List<string>();

                foreach (string name in funcs.Keys) {
                    _funcsKeys.Add(name);
                }

                return _funcsKeys;
            }
        }

        /// <summary>
        /// These are custom format patterns, so '/' and ':' become the current culture's date and
        /// time separators when formatting or parsing. DateTimeFormat is shared by parsedate and
        /// todatetimestring. Text produced by one can therefore be read back by the other under the
        /// same culture.
        /// </summary>
        public const string DateFormat = "yyyy/MM/dd";
        public const string TimeFormat = "HH:mm:ss";
        public const string DateTimeFormat = "yyyy/MM/dd HH:mm:ss";

        /// <summary>
        /// Returns the shared instance registered under the exact name, or null for any unknown
        /// name, so callers must handle null before calling Evaluate or PredictType.
        /// </summary>
        public static IFunction GetFunction(string name) {
            IFunction func;
            if (funcs.TryGetValue(name, out func)) {
                return func;
            }

            return null;
        }

        /// <summary>
        /// Checks parameters during prediction. A count of -1 turns off the count check for
        /// functions with variable arity, which then check their own count. The method returns the
        /// first ErrorPredictedType found among the parameters, so an error in a nested expression
        /// propagates unchanged. A null result means the call may continue. Example: sin called
        /// with two parameters fails the count check against 1.
        /// </summary>
        public static ErrorPredictedType CheckFunctionParameters(PredictionContext context, string name, PredictedType[] prms, int count) {
            // The count is checked before the parameters are scanned. A call with the wrong count
            // therefore reports the count error even when one of its parameters is itself an
            // error.
            if (count != -1 && prms.Length != count) {
                return new ErrorPredictedType(context.ExpressionExceptionBuilder.FunctionHasInvalidParameterCount(name).Message);
            }

            foreach (var prm in prms) {
                if (prm is ErrorPredictedType) {
                    return prm as ErrorPredictedType;
                }
            }

            return null;
        }

        /// <summary>
        /// Implements switch(cond1, value1, cond2, value2, ..., default). Conditions sit at even
        /// positions before the last one, each value follows its condition, and the final parameter
        /// is the default.
        /// </summary>
        private class SwitchImplementation : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                // An even count means either a condition with no value or no default. For example,
                // four parameters fail here before any condition is read.
                if (prms.Length % 2 == 0) {
                    throw context.ExpressionExceptionBuilder.FunctionRequeredOddParameterCount(name);
                }

                if (!CheckTypes(prms)) {
                    throw context.ExpressionExceptionBuilder.FunctionHasInvalidTypeParameters(name);
                }

                // The loop stops before the last index, so the default is never read as a
                // condition. Pairs are tried left to right and the first true condition wins. For
                // switch(a, x, b, y, z), a true returns x, and b is then never tested.
                for (int i = 0; i < prms.Length - 1; i += 2) {
                    if (prms[i].AsValueOf<bool>()) {
                        return prms[i + 1].Value;
                    }
                }

                // No condition was true, so the last parameter is used as the default.
                return prms[prms.Length - 1].Value;
            }

            /// <summary>
            /// Predicts a set of possible result types, one for each value plus the default,
            /// because the branch taken is only known at evaluation.
            /// </summary>
            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] prms) {
                var check = CheckFunctionParameters(context, name, prms, -1);
                if (check != null) {
                    return check;
                }

                // The odd-count rule is the same one Evaluate enforces. Evaluate also keeps it for
                // the case where prediction is not used.
                if (prms.Length % 2 == 0) {
                    return new ErrorPredictedType(context.ExpressionExceptionBuilder.FunctionRequeredOddParameterCount(name).Message);
                }

                if (!CheckTypes(prms)) {
                    return new ErrorPredictedType(context.ExpressionExceptionBuilder.FunctionHasInvalidTypeParameters(name).Message);
                }

                // There is one slot per condition/value pair and one for the default. For 5
                // parameters, 5 / 2 + 1 = 3 slots.
                var options = new PredictedType[prms.Length / 2 + 1];
                // The default goes in the last slot, and pair values fill slots 0 upward. With 5
                // parameters the default z goes to slot 2.
                options[prms.Length / 2] = prms[prms.Length - 1];
                for (int i = 0; i < prms.Length - 1; i += 2) {
                    // The reported position is i + 1 because the error message uses a 1-based
                    // parameter number. For example, a bad first condition at index 0 is reported
                    // as parameter 1.
                    if (!prms[i].CanBeCastedTo<bool>()) {
                        return new ErrorPredictedType(context.ExpressionExceptionBuilder.FunctionParameterHasInvalidType(name, i + 1, typeof(bool)).Message);
                    }

                    // Maps a condition index to its pair slot by halving it: index 0 goes to slot
                    // 0 and index 2 goes to slot 1. The value stored is the one right after the
                    // condition.
                    options[i / 2] = prms[i + 1];
                }

                // A MultipleOptionsPredictedType carries every candidate result type, so later
                // checks can consider all branches.
                return new MultipleOptionsPredictedType(options);
            }

            /// <summary>
            /// Runtime form of the type check. It reads each condition position through
            /// AsValueOf&lt;bool&gt; and discards the result. It returns true after the loop, so
            /// any failure for a condition would have to come from AsValueOf itself.
            /// </summary>
            private bool CheckTypes(FunctionsParametersSet prms) {
                for (int i = 0; i < prms.Length; i++) {
                    // A condition is an even index that is not the last one. With 5 parameters
                    // that means indexes 0 and 2; index 4 is the default and is skipped.
                    if (i % 2 == 0 && i != prms.Length - 1) {
                        prms[i].AsValueOf<bool>();
                    }
                }

                return true;
            }

            /// <summary>
            /// Prediction form of the type check. It returns false at the first condition position
            /// whose predicted type cannot be cast to bool, using the same index rule as the
            /// runtime form.
            /// </summary>
            private bool CheckTypes(PredictedType[] prms) {
                for (int i = 0; i < prms.Length; i++) {
                    if (i % 2 == 0 && i != prms.Length - 1) {
                        if (!prms[i].CanBeCastedTo<bool>()) {
                            return false;
                        }
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Implements if(condition, then, else). Evaluate reads positions 0 to 2 without checking
        /// the count itself, so the three-parameter rule is enforced in PredictType.
        /// </summary>
        private class IfImplementation : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                // The condition is converted with AsValueOf<bool>, and the Value of the chosen
                // branch is returned as is, keeping that branch's own value type.
                if (prms[0].AsValueOf<bool>()) {
                    return prms[1].Value;
                }

                return prms[2].Value;
            }

            /// <summary>
            /// Returns both branch types as options because either one can be the result, depending
            /// on the runtime condition.
            /// </summary>
            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] prms) {
                var check = CheckFunctionParameters(context, name, prms, 3);
                if (check != null) {
                    return check;
                }

                // Only the condition must be castable to bool. The two branches may have different
                // types, and that is why the result has more than one option.
                if (!prms[0].CanBeCastedTo<bool>()) {
                    return new ErrorPredictedType(context.ExpressionExceptionBuilder.FunctionParameterHasInvalidType(name, 1, typeof(bool)).Message);
                }

                return new MultipleOptionsPredictedType(new[] { prms[1], prms[2] });
            }
        }

        /// <summary>
        /// Formats the first parameter with the second as a .NET format string, always with the
        /// invariant culture. For example, 1234.5 with "N1" gives "1,234.5" whatever the user's
        /// locale is.
        /// </summary>
        private class FormatFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                // The value is fetched through GetValueAs<IFormattable>, while the format string
                // goes through AsValueOf<string>. The first parameter must therefore already be a
                // formattable value such as a number or a date.
                return CalculationValue.Create(prms[0].GetValueAs<IFormattable>().ToString(prms[1].AsValueOf<string>(), CultureInfo.InvariantCulture));
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 2);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.String);
            }
        }

        /// <summary>
        /// Builds text with composite formatting. Unlike format, it accepts any number of
        /// parameters after the format string.
        /// </summary>
        private class BuildStringFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                // Parameter 0 is the composite format string, and the rest fill {0}, {1}, and so
                // on. The format string is required.
                if (prms.Length == 0) {
                    throw context.ExpressionExceptionBuilder.FunctionHasInvalidParameterCount(name);
                }

                // The argument array leaves out the format string, so buildstring("{0}-{1}", a, b)
                // has 3 parameters and passes 2 arguments.
                object[] objectPrms = new object[prms.Length - 1];
                for (int i = 0; i < prms.Length - 1; i++) {
                    // GetValue unwraps each CalculationValue to a plain object that string.Format
                    // can format.
                    objectPrms[i] = prms[i + 1].Value.GetValue(context);
                }

                // No format provider is passed, so string.Format uses the current culture. A
                // placeholder index with no matching argument makes string.Format throw
                // FormatException, which is not converted here.
                return CalculationValue.Create(string.Format(prms[0].AsValueOf<string>(), objectPrms));
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                // The count check is turned off with -1, and the only count rule left is that the
                // format string must be present, which the next test checks.
                var check = CheckFunctionParameters(context, name, parameters, -1);
                if (check != null) {
                    return check;
                }

                if (parameters.Length == 0) {
                    return new ErrorPredictedType(context.ExpressionExceptionBuilder.FunctionHasInvalidParameterCount(name).Message);
                }

                return new ConstPredictedType(ValueType.String);
            }
        }

        /// <summary>
        /// Sin, cos and tan take their argument in radians, converted to double with
        /// AsValueOf&lt;double&gt;. Math.Sin returns NaN for infinite input.
        /// </summary>
        private class SinFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(Math.Sin(prms[0].AsValueOf<double>()));
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        /// <summary>
        /// Cosine of a radian angle, for example cos(0) = 1. The prediction requires exactly one
        /// parameter.
        /// </summary>
        private class CosFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(Math.Cos(prms[0].AsValueOf<double>()));
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        /// <summary>
        /// Tangent of a radian angle. Near odd multiples of π/2 the result grows very large rather
        /// than becoming infinite, because π/2 is not exact in double.
        /// </summary>
        private class TanFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(Math.Tan(prms[0].AsValueOf<double>()));
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        /// <summary>
        /// Arctangent result is in radians, between -π/2 and π/2. It cannot tell opposite quadrants
        /// apart; atan2 can.
        /// </summary>
        private class AtanFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(Math.Atan(prms[0].AsValueOf<double>()));
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        /// <summary>
        /// The first parameter is y and the second is x, the same order as Math.Atan2. The quadrant
        /// comes from both signs, so atan2(1, -1) gives 3π/4, about 2.356, while atan(-1) gives
        /// -π/4.
        /// </summary>
        private class Atan2Function : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(Math.Atan2(prms[0].AsValueOf<double>(), prms[1].AsValueOf<double>()));
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 2);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        /// <summary>
        /// Squares the value by multiplying it by itself. The parameter is converted twice instead
        /// of being cached.
        /// </summary>
        private class SqrFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(prms[0].AsValueOf<double>() * prms[0].AsValueOf<double>());
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        /// <summary>
        /// Math.Sqrt returns NaN for a negative input rather than throwing, so sqrt(-4) yields NaN
        /// as a double value.
        /// </summary>
        private class SqrtFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(Math.Sqrt(prms[0].AsValueOf<double>()));
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        /// <summary>
        /// Natural logarithm, base e. Zero gives negative infinity and negative inputs give NaN;
        /// neither case throws.
        /// </summary>
        private class LogFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(Math.Log(prms[0].AsValueOf<double>()));
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        /// <summary>
        /// Math.Exp overflows to positive infinity for inputs above roughly 709.78, so exp(710)
        /// gives infinity rather than an error.
        /// </summary>
        private class ExpFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(Math.Exp(prms[0].AsValueOf<double>()));
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        /// <summary>
        /// Math.Sign returns -1, 0 or 1 as an int, and the cast makes it a double to match the
        /// Double prediction. Math.Sign throws ArithmeticException for NaN, and that exception is
        /// not converted here.
        /// </summary>
        private class SignFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create((double)Math.Sign(prms[0].AsValueOf<double>()));
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        /// <summary>
        /// Absolute value in double form; for example abs(-2.5) = 2.5.
        /// </summary>
        private class AbsFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(Math.Abs(prms[0].AsValueOf<double>()));
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        /// <summary>
        /// Registered as isnull. It returns true when the value's type is Null, or when the text
        /// from the value's ToString is null or empty. Both checks read prms[0].Value directly
        /// rather than converting it.
        /// </summary>
        private class IsNullOrEmptyFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(prms[0].Value.ValueType == ValueType.Null || string.IsNullOrEmpty(prms[0].Value.ToString()));
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Bool);
            }
        }

        /// <summary>
        /// Rounds with Math.Round defaults, which use banker's rounding, so midpoints go to the
        /// even neighbour: round(2.5) = 2 and round(3.5) = 4.
        /// </summary>
        private class RoundFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                if (prms.Length == 1) {
                    return CalculationValue.Create(Math.Round(prms[0].AsValueOf<double>()));
                }

                if (prms.Length == 2) {
                    // The digit count is cast from double to int, which truncates, so 2.9 digits
                    // becomes 2. Math.Round accepts only 0 to 15 digits and throws
                    // ArgumentOutOfRangeException otherwise, and that exception is not converted
                    // here.
                    return CalculationValue.Create(Math.Round(prms[0].AsValueOf<double>(), (int)prms[1].AsValueOf<double>()));
                }

                // Evaluate enforces the one-or-two rule itself, with the same error kind that
                // PredictType reports.
                throw context.ExpressionExceptionBuilder.FunctionOneOrTwoParametersRequered(name);
            }

            /// <summary>
            /// The count check is turned off with -1 so the one-or-two rule below can produce its
            /// own, more specific message.
            /// </summary>
            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] prms) {
                var check = CheckFunctionParameters(context, name, prms, -1);
                if (check != null) {
                    return check;
                }

                if (prms.Length != 1 && prms.Length != 2) {
                    return new ErrorPredictedType(context.ExpressionExceptionBuilder.FunctionOneOrTwoParametersRequered(name).Message);
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        /// <summary>
        /// Rounds toward negative infinity, so floor(-1.5) = -2. Unlike most functions here,
        /// Evaluate checks the count itself and throws for any count other than 1.
        /// </summary>
        private class FloorFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                if (prms.Length == 1) {
                    return CalculationValue.Create(Math.Floor(prms[0].AsValueOf<double>()));
                }

                throw context.ExpressionExceptionBuilder.FunctionHasInvalidParameterCount(name);
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] prms) {
                var check = CheckFunctionParameters(context, name, prms, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        /// <summary>
        /// Rounds toward positive infinity, so ceiling(-1.5) = -1 and ceiling(1.2) = 2. The count
        /// check here mirrors the one in floor.
        /// </summary>
        private class CeilingFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                if (prms.Length == 1) {
                    return CalculationValue.Create(Math.Ceiling(prms[0].AsValueOf<double>()));
                }

                throw context.ExpressionExceptionBuilder.FunctionHasInvalidParameterCount(name);
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] prms) {
                var check = CheckFunctionParameters(context, name, prms, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        /// <summary>
        /// Month number from 1 to 12. Numeric date parts are cast to double so that they match the
        /// Double prediction.
        /// </summary>
        private class GetMonthFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create((double)prms[0].AsValueOf<DateTime>().Month);
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        /// <summary>
        /// DayOfWeek counts from Sunday = 0 to Saturday = 6, and that number is returned as a
        /// double.
        /// </summary>
        private class GetDayOfWeekFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                int v = (int)prms[0].AsValueOf<DateTime>().DayOfWeek;
                return CalculationValue.Create((double)v);
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        private class GetDayOfWeekNameFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                // Indexes DayNames with the same Sunday-first number that getdayofweek returns.
                // The array is in the same order, so the enum value picks the matching name in the
                // current culture.
                var d = prms[0].AsValueOf<DateTime>();
                int v = (int)d.DayOfWeek;
                return CalculationValue.Create(DateTimeFormatInfo.CurrentInfo.DayNames[v]);
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.String);
            }
        }

        /// <summary>
        /// Formats a date with the second parameter as its pattern. Unlike format, it uses the
        /// current culture, so names and separators follow the user's locale.
        /// </summary>
        private class FormatDate : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(prms[0].AsValueOf<DateTime>().ToString(prms[1].AsValueOf<string>()));
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 2);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.String);
            }
        }

        /// <summary>
        /// Quarter number from 1 to 4, worked out from the month.
        /// </summary>
        private class GetQuarterFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                // The month is shifted to start at 0 so that whole groups of three months line up.
                // For month 8, m = 7.
                int m = prms[0].AsValueOf<DateTime>().Month - 1;
                // Subtracting the remainder and dividing gives the group index. For m = 7: 7 % 3 =
                // 1, (7 - 1) / 3 = 2, and 2 + 1 = quarter 3.
                int quarter = ((m - (m % 3)) / 3) + 1;
                return CalculationValue.Create((double)quarter);
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        /// <summary>
        /// Adds whole days, with the count read as an int. A negative count moves backward in time.
        /// </summary>
        private class AddDaysFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                try {
                    DateTime date = prms[0].AsValueOf<DateTime>();
                    return CalculationValue.Create(date.AddDays(prms[1].AsValueOf<int>()));
                }
                catch (ArgumentOutOfRangeException e) {
                    // A result outside the DateTime range makes AddDays throw
                    // ArgumentOutOfRangeException. It is rethrown as CalculateException with the
                    // original as the inner exception, so callers see an expression error.
                    throw new Exceptions.CalculateException(e.Message, e);
                }
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 2);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Date);
            }
        }

        /// <summary>
        /// Works on either a date or a time span and keeps the input kind. Which branch runs
        /// depends on the runtime class of the value.
        /// </summary>
        private class AddHoursFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                try {
                    // The test is for the exact class TimeCalculationValue, not for
                    // convertibility. Any other value goes down the DateTime path and is converted
                    // there.
                    if (prms[0].Value.GetType() == typeof(TimeCalculationValue)) {
                        TimeSpan timeSpan = prms[0].AsValueOf<TimeSpan>();
                        // Adds hours to a span. For example 1:30 plus 2 hours gives 3:30, and the
                        // sum may go beyond 24 hours because a TimeSpan has no day boundary.
                        return CalculationValue.Create(timeSpan.Add(new TimeSpan(prms[1].AsValueOf<int>(), 0, 0)));
                    } else {
                        DateTime date = prms[0].AsValueOf<DateTime>();
                        return CalculationValue.Create(date.AddHours(prms[1].AsValueOf<int>()));
                    }
                } catch (ArgumentOutOfRangeException e) {
                    throw new Exceptions.CalculateException(e.Message, e);
                }
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] prms) {
                var check = CheckFunctionParameters(context, name, prms, 2);
                if (check != null) {
                    return check;
                }
                
                // The prediction chooses Time when the first parameter can be cast to TimeSpan and
                // Date otherwise, matching the two runtime branches.
                if (prms[0].CanBeCastedTo<TimeSpan>()) {
                    return new ConstPredictedType(ValueType.Time);
                }

                return new ConstPredictedType(ValueType.Date);
            }
        }

        /// <summary>
        /// Adds whole minutes to a date or to a span, using the same exact-class branch as
        /// addhours. For example 0:50 plus 20 minutes gives 1:10.
        /// </summary>
        private class AddMinutesFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                try {
                    if (prms[0].Value.GetType() == typeof(TimeCalculationValue)) {
                        TimeSpan timeSpan = prms[0].AsValueOf<TimeSpan>();
                        return CalculationValue.Create(timeSpan.Add(new TimeSpan(0, prms[1].AsValueOf<int>(), 0)));
                    } else {
                        DateTime date = prms[0].AsValueOf<DateTime>();
                        return CalculationValue.Create(date.AddMinutes(prms[1].AsValueOf<int>()));
                    }
                } catch (ArgumentOutOfRangeException e) {
                    throw new Exceptions.CalculateException(e.Message, e);
                }
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 2);
                if (check != null) {
                    return check;
                }

                if (parameters[0].CanBeCastedTo<TimeSpan>()) {
                    return new ConstPredictedType(ValueType.Time);
                }

                return new ConstPredictedType(ValueType.Date);
            }
        }

        /// <summary>
        /// AddMonths clamps the day to the target month's length. Day 31 moved one month into a
        /// 30-day month gives day 30, and out-of-range results are wrapped like the other add
        /// functions.
        /// </summary>
        private class AddMonthsFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                try {
                    DateTime date = prms[0].AsValueOf<DateTime>();
                    return CalculationValue.Create(date.AddMonths(prms[1].AsValueOf<int>()));
                }
                catch (ArgumentOutOfRangeException e) {
                    throw new Exceptions.CalculateException(e.Message, e);
                }
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 2);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Date);
            }
        }

        /// <summary>
        /// Adds whole seconds, using the same branch and wrapping as addhours and addminutes.
        /// </summary>
        private class AddSecondsFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                try {
                    if (prms[0].Value.GetType() == typeof(TimeCalculationValue)) {
                        TimeSpan timeSpan = prms[0].AsValueOf<TimeSpan>();
                        return CalculationValue.Create(timeSpan.Add(new TimeSpan(0, 0, prms[1].AsValueOf<int>())));
                    } else {
                        DateTime date = prms[0].AsValueOf<DateTime>();
                        return CalculationValue.Create(date.AddSeconds(prms[1].AsValueOf<int>()));
                    }
                } catch (ArgumentOutOfRangeException e) {
                    throw new Exceptions.CalculateException(e.Message, e);
                }
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 2);
                if (check != null) {
                    return check;
                }

                if (parameters[0].CanBeCastedTo<TimeSpan>()) {
                    return new ConstPredictedType(ValueType.Time);
                }

                return new ConstPredictedType(ValueType.Date);
            }
        }

        /// <summary>
        /// AddYears moves a leap day to February 28 when the target year is not a leap year. A
        /// result outside the DateTime range is wrapped in CalculateException.
        /// </summary>
        private class AddYearsFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                try {
                    DateTime date = prms[0].AsValueOf<DateTime>();
                    return CalculationValue.Create(date.AddYears(prms[1].AsValueOf<int>()));
                }
                catch (ArgumentOutOfRangeException e) {
                    throw new Exceptions.CalculateException(e.Message, e);
                }
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 2);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Date);
            }
        }

        /// <summary>
        /// Drops the time of day. The result is the same date at midnight, and DateTime.Date keeps
        /// the input's Kind.
        /// </summary>
        private class GetDateFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(prms[0].AsValueOf<DateTime>().Date);
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Date);
            }
        }

        /// <summary>
        /// Day of the month, from 1 to 31, as a double.
        /// </summary>
        private class GetDayOfMonthFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create((double)prms[0].AsValueOf<DateTime>().Day);
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        /// <summary>
        /// For a span it returns the whole-days component, so 36 hours gives 1. For a date it
        /// returns the day of the month, the same value getdayofmonth returns.
        /// </summary>
        private class GetDaysFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                if (prms[0].Value.GetType() == typeof(TimeCalculationValue)) {
                    return CalculationValue.Create((double)prms[0].AsValueOf<TimeSpan>().Days);
                } else {
                    return CalculationValue.Create((double)prms[0].AsValueOf<DateTime>().Day);
                }
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }
                
        /// <summary>
        /// Gives the whole span as fractional hours, so 90 minutes gives 1.5. gethour, by contrast,
        /// returns only the hours component. The input must convert to TimeSpan.
        /// </summary>
        private class GetTotalHourFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(prms[0].AsValueOf<TimeSpan>().TotalHours);
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        /// <summary>
        /// Fractional total minutes of a span; for example 1 hour 30 seconds gives 60.5.
        /// </summary>
        private class GetTotalMinuteFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(prms[0].AsValueOf<TimeSpan>().TotalMinutes);
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        /// <summary>
        /// Fractional total seconds of a span, including milliseconds as a fraction.
        /// </summary>
        private class GetTotalSecondFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(prms[0].AsValueOf<TimeSpan>().TotalSeconds);
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        private class GetMonthNameFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                // Month runs from 1 to 12, so subtracting 1 gives an index into MonthNames from 0
                // to 11. The names come from the current culture.
                return CalculationValue.Create(DateTimeFormatInfo.CurrentInfo.MonthNames[prms[0].AsValueOf<DateTime>().Month - 1]);
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.String);
            }
        }

        /// <summary>
        /// Day of the year, from 1 to 365, or 366 in leap years.
        /// </summary>
        private class GetDayOfYearFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create((double)prms[0].AsValueOf<DateTime>().DayOfYear);
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        /// <summary>
        /// Year number as a double, for example from 1 to 9999 as DateTime allows.
        /// </summary>
        private class GetYearFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create((double)prms[0].AsValueOf<DateTime>().Year);
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        private class ParseDateFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                // The text must match DateTimeFormat exactly, time included, so text with only a
                // date part fails. The null provider means the current culture supplies the
                // separators. A mismatch throws FormatException, which is not converted here.
                return CalculationValue.Create(DateTime.ParseExact(prms[0].AsValueOf<string>(), DateTimeFormat, null));
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Date);
            }
        }

        /// <summary>
        /// Reads the local clock. Each evaluation returns a new value, so results are not stable
        /// across repeated evaluations.
        /// </summary>
        private class GetNowFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(DateTime.Now);
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                // A count of 0 makes any parameter an error during prediction. Evaluate ignores
                // its parameters.
                var check = CheckFunctionParameters(context, name, parameters, 0);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Date);
            }
        }

        /// <summary>
        /// For a span it returns the hours component from 0 to 23, not the total: 26 hours gives 2.
        /// Use gettotalhours for 26. For a date it returns the hour of the day.
        /// </summary>
        private class GetHourFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                if (prms[0].Value.GetType() == typeof(TimeCalculationValue)) {
                    return CalculationValue.Create((double)prms[0].AsValueOf<TimeSpan>().Hours);
                }
                else { 
                    return CalculationValue.Create((double)prms[0].AsValueOf<DateTime>().Hour); 
                }
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        /// <summary>
        /// Minutes component from 0 to 59 for spans and dates alike. For example 1 hour 75 minutes
        /// is stored as 2:15, so the result is 15.
        /// </summary>
        private class GetMinuteFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                if (prms[0].Value.GetType() == typeof(TimeCalculationValue)) {
                    return CalculationValue.Create((double)prms[0].AsValueOf<TimeSpan>().Minutes);
                } else {
                    return CalculationValue.Create((double)prms[0].AsValueOf<DateTime>().Minute);
                }
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        /// <summary>
        /// Seconds component from 0 to 59, chosen by the same exact-class test as gethour and
        /// getminute.
        /// </summary>
        private class GetSecondFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                if (prms[0].Value.GetType() == typeof(TimeCalculationValue)) {
                    return CalculationValue.Create((double)prms[0].AsValueOf<TimeSpan>().Seconds);
                } else {
                    return CalculationValue.Create((double)prms[0].AsValueOf<DateTime>().Second);
                }
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        /// <summary>
        /// Short date pattern of the current culture, so the output changes with the locale.
        /// </summary>
        private class ToShortDateStringFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(prms[0].AsValueOf<DateTime>().ToShortDateString());
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.String);
            }
        }

        private class ToShortTimeStringFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                if (prms[0].Value.GetType() == typeof(TimeCalculationValue)) {
                    // A span has no time-of-day format of its own, so it is added to today's
                    // midnight and formatted as a time. Spans of 24 hours or more roll over: 26
                    // hours shows as the short-time form of 02:00.
                    return CalculationValue.Create((DateTime.Today + prms[0].AsValueOf<TimeSpan>()).ToShortTimeString());
                } else {
                    return CalculationValue.Create(prms[0].AsValueOf<DateTime>().ToShortTimeString());
                }
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.String);
            }
        }

        /// <summary>
        /// Always writes DateTimeFormat, so the output can be read back by parsedate under the same
        /// culture.
        /// </summary>
        private class ToDateTimeStringFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(prms[0].AsValueOf<DateTime>().ToString(DateTimeFormat));
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.String);
            }
        }

        /// <summary>
        /// Joins exactly two values after converting each to text with AsValueOf&lt;string&gt;.
        /// Joining more needs nested calls or buildstring.
        /// </summary>
        private class ConcatFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(prms[0].AsValueOf<string>() + prms[1].AsValueOf<string>());
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 2);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.String);
            }
        }

        /// <summary>
        /// Returns a zero-based position as a double, or -1 when the text is not found. The
        /// two-parameter string.IndexOf overload compares using the current culture.
        /// </summary>
        private class IndexOfFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                if (prms.Length == 3) {
                    try {
                        // The start index limits where the search begins, but the result still
                        // counts from the start of the whole string. For example indexof("abcabc",
                        // "c", 3) gives 5.
                        return CalculationValue.Create((double)prms[0].AsValueOf<string>().IndexOf(prms[1].AsValueOf<string>(), prms[2].AsValueOf<int>()));
                    } catch (ArgumentOutOfRangeException e) {
                        throw new Exceptions.CalculateException(e.Message, e);
                    }
                }

                if (prms.Length == 2) {
                    try {
                        return CalculationValue.Create((double)prms[0].AsValueOf<string>().IndexOf(prms[1].AsValueOf<string>()));
                    } catch (ArgumentOutOfRangeException e) {
                        throw new Exceptions.CalculateException(e.Message, e);
                    }
                }

                // Reached only when the count is neither 2 nor 3; the same rule is applied in
                // PredictType.
                throw context.ExpressionExceptionBuilder.FunctionHasInvalidParameterCount(name, 2);
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, -1);
                if (check != null) {
                    return check;
                }

                if (parameters.Length != 2 && parameters.Length != 3) {
                    return new ErrorPredictedType(context.ExpressionExceptionBuilder.FunctionHasInvalidParameterCount(name, 2).Message);
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        /// <summary>
        /// Inserts the third parameter at the index given by the second. The index must be between
        /// 0 and the length, so insert("abc", 1, "X") gives "aXbc", while index 4 throws and is
        /// wrapped.
        /// </summary>
        private class InsertFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                try {
                    return CalculationValue.Create(prms[0].AsValueOf<string>().Insert(prms[1].AsValueOf<int>(), prms[2].AsValueOf<string>()));
                } catch (ArgumentOutOfRangeException e) {
                    throw new Exceptions.CalculateException(e.Message, e);
                }
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 3);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.String);
            }
        }

        /// <summary>
        /// Character count as a double; an empty string gives 0.
        /// </summary>
        private class LengthFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create((double)prms[0].AsValueOf<string>().Length);
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Double);
            }
        }

        /// <summary>
        /// Pads on the left to a total width, using only the first character of the third
        /// parameter. For example padleft("7", 3, "0") gives "007". A width at or below the current
        /// length returns the text unchanged.
        /// </summary>
        private class PadLeftFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                prms[2].AsValueOf<string>();
                try {
                    return CalculationValue.Create(prms[0].AsValueOf<string>().PadLeft(prms[1].AsValueOf<int>(), prms[2].AsValueOf<string>()[0]));
                } catch (ArgumentException e) {
                    throw new Exceptions.CalculateException(e.Message, e);
                }
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 3);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.String);
            }
        }

        /// <summary>
        /// Pads on the right to the total width with the first character of the third parameter.
        /// For example padright("ab", 4, "-") gives "ab--".
        /// </summary>
        private class PadRightFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                prms[2].AsValueOf<string>();
                try {
                    return CalculationValue.Create(prms[0].AsValueOf<string>().PadRight(prms[1].AsValueOf<int>(), prms[2].AsValueOf<string>()[0]));
                } catch (ArgumentException e) {
                    throw new Exceptions.CalculateException(e.Message, e);
                }
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 3);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.String);
            }
        }

        /// <summary>
        /// The second parameter is the start index and the third is the number of characters to
        /// remove. For example remove("abcdef", 1, 2) gives "adef". Ranges past the end are
        /// wrapped.
        /// </summary>
        private class RemoveFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                try {
                    return CalculationValue.Create(prms[0].AsValueOf<string>().Remove(prms[1].AsValueOf<int>(), prms[2].AsValueOf<int>()));
                }
                catch (ArgumentOutOfRangeException e) {
                    throw new Exceptions.CalculateException(e.Message, e);
                }
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 3);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.String);
            }
        }

        /// <summary>
        /// Replaces every occurrence using ordinal comparison. An empty old value makes
        /// string.Replace throw ArgumentException, which is wrapped here.
        /// </summary>
        private class ReplaceFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                try {
                    return CalculationValue.Create(prms[0].AsValueOf<string>().Replace(prms[1].AsValueOf<string>(), prms[2].AsValueOf<string>()));
                } catch (ArgumentException e) {
                    throw new Exceptions.CalculateException(e.Message, e);
                }
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 3);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.String);
            }
        }

        /// <summary>
        /// The third parameter is a length, not an end index. For example substring("abcdef", 2, 3)
        /// gives "cde", and a start plus length past the end is wrapped.
        /// </summary>
        private class SubstringFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                try {
                    return CalculationValue.Create(prms[0].AsValueOf<string>().Substring(prms[1].AsValueOf<int>(), prms[2].AsValueOf<int>()));
                } catch (ArgumentOutOfRangeException e) {
                    throw new Exceptions.CalculateException(e.Message, e);
                }
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 3);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.String);
            }
        }

        /// <summary>
        /// Lowercases using the current culture's casing rules.
        /// </summary>
        private class ToLowerFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(prms[0].AsValueOf<string>().ToLower());
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.String);
            }
        }

        /// <summary>
        /// Uppercases using the current culture's casing rules.
        /// </summary>
        private class ToUpperFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(prms[0].AsValueOf<string>().ToUpper());
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.String);
            }
        }

        /// <summary>
        /// Removes whitespace from both ends; trimend and trimstart remove it from one side only.
        /// </summary>
        private class TrimFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(prms[0].AsValueOf<string>().Trim());
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.String);
            }
        }

        private class TrimEndFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(prms[0].AsValueOf<string>().TrimEnd());
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.String);
            }
        }

        private class TrimStartFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(prms[0].AsValueOf<string>().TrimStart());
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 1);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.String);
            }
        }

        /// <summary>
        /// The input comes first and the pattern second. The match can be anywhere in the input
        /// unless the pattern is anchored. An invalid pattern throws ArgumentException, which is
        /// not wrapped here.
        /// </summary>
        private class RegIsMatchFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(Regex.IsMatch(prms[0].AsValueOf<string>(), prms[1].AsValueOf<string>()));
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 2);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.Bool);
            }
        }

        /// <summary>
        /// The parameters are input, pattern and replacement, and every match is replaced. The
        /// replacement can use group references such as $1. For example regreplace("a1b22", "\d+",
        /// "#") gives "a#b#".
        /// </summary>
        private class RegReplaceFunction : IFunction {
            public CalculationValue Evaluate(ExpressionCalculationContext context, string name, FunctionsParametersSet prms) {
                return CalculationValue.Create(Regex.Replace(prms[0].AsValueOf<string>(), prms[1].AsValueOf<string>(), prms[2].AsValueOf<string>()));
            }

            public PredictedType PredictType(PredictionContext context, string name, PredictedType[] parameters) {
                var check = CheckFunctionParameters(context, name, parameters, 3);
                if (check != null) {
                    return check;
                }

                return new ConstPredictedType(ValueType.String);
            }
        }
    }
}
