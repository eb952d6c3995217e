/*
 * Turns a string of three digit groups, split by one repeated delimiter, into a DateTime.
 * ValidateString, from the base Parser, runs PerformValidation, which stores each number and the
 * set of DatePart kinds it could be, and rejects the text unless some day-month-year order fits.
 * Parse validates the text again, checks the kind the caller picks for each position against the
 * stored sets, and builds the date. Any non-digit works as the delimiter, so "12-05-2020" passes
 * as well as "12.05.2020".
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GarteTo.Core.Data
{
    /// <summary>
    /// Класс, предназначенный для конвертации строки в DateTime.
    /// <BR/>Поддерживаемые форматы времени:
    /// <BR/>dd.mm.yy
    /// <BR/>mm/dd/yy
    /// <BR/>dd/mm/yy
    /// </summary>
    public class DateParser : Parser
    {
        #region Data

        /// <summary>
        /// Character found after the first number; the second separator must be the same character.
        /// </summary>
        private char _delimeter;
        /// <summary>
        /// Numbers from the last validation, in text order; Parse reads them only after its own
        /// ValidateString call has filled them.
        /// </summary>
        private int _firstValue;
        private int _secondValue;
        private int _thirdValue;

        private List<string> _possibleFormats = new List<string>();

        #endregion


        public DateParser()
        {
            FirstValueKind = DatePart.None;
            SecondValueKind = DatePart.None;
            ThirdValueKind = DatePart.None;
        }

        /// <summary>
        /// Each requested kind must be a subset of the kinds found at that position, so asking for
        /// Month where the value is 31 (Day and YearShort only) throws. Matching in
        /// SetValueIfEquals is exact, so a combined flag such as Day|Month fills nothing and ends
        /// in the missing-part exception. If two positions ask for the same part, the later one
        /// wins.
        /// </summary>
        public DateTime Parse(string text, DatePart firstValueKind, DatePart secondValueKind, DatePart thirdValueKind)
        {
            if (!ValidateString(text))
            {
                throw new ArgumentException("String does not represent correct date");
            }
            if ((firstValueKind & FirstValueKind) != firstValueKind ||
               (secondValueKind & SecondValueKind) != secondValueKind ||
               (thirdValueKind & ThirdValueKind) != thirdValueKind)
            {
                throw new ArgumentException("Incorrect date settings");
            }
            int month = -1;
            int day = -1;
            int year = -1;

            day = SetValueIfEquals(firstValueKind, DatePart.Day, _firstValue, day);
            day = SetValueIfEquals(secondValueKind, DatePart.Day, _secondValue, day);
            day = SetValueIfEquals(thirdValueKind, DatePart.Day, _thirdValue, day);

            month = SetValueIfEquals(firstValueKind, DatePart.Month, _firstValue, month);
            month = SetValueIfEquals(secondValueKind, DatePart.Month, _secondValue, month);
            month = SetValueIfEquals(thirdValueKind, DatePart.Month, _thirdValue, month);

            year = SetValueIfEquals(firstValueKind, DatePart.YearLong, _firstValue, year);
            year = SetValueIfEquals(secondValueKind, DatePart.YearLong, _secondValue, year);
            year = SetValueIfEquals(thirdValueKind, DatePart.YearLong, _thirdValue, year);

            // A YearLong position takes precedence; YearShort positions are read only when none
            // was given as YearLong, and are then widened to four digits.
            if (year == -1)
            {
                year = SetValueIfEquals(firstValueKind, DatePart.YearShort, _firstValue, year);
                year = SetValueIfEquals(secondValueKind, DatePart.YearShort, _secondValue, year);
                year = SetValueIfEquals(thirdValueKind, DatePart.YearShort, _thirdValue, year);
                if (year != -1)
                {
                    year = ConvertShortYearToLong(year);
                }
            }
            if (day == -1 || month == -1 || year == -1)
            {
                throw new ArgumentException("Needed date part were not found.");
            }
            // Every part can be present while the day does not exist in that month, as with 31.02;
            // the DateTime constructor then throws ArgumentOutOfRangeException.
            return new DateTime(year, month, day);
        }

        /// <summary>
        /// Places a two-digit year in the 100-year window that ends at the invariant calendar's
        /// TwoDigitYearMax. If that maximum were 2029, century is 20: 45 gives 2045, which is above
        /// 2029, so it drops to 1945, while 29 stays 2029.
        /// </summary>
        private int ConvertShortYearToLong(int year)
        {
            int max = CultureInfo.InvariantCulture.Calendar.TwoDigitYearMax;
            int century = max / 100;
            if (year + century * 100 > max)
            {
                century--;
            }
            return year + century * 100;
        }

        private int SetValueIfEquals(DatePart valueKind, DatePart datePart, int value, int defaultValue)
        {
            if (valueKind != datePart)
            {
                return defaultValue;
            }
            return value;
        }

        /// <summary>
        /// Reads a number, the delimiter, a number, the same delimiter and a number, and the text
        /// must end there. Spaces or signs fail because ReadNumeral takes digits only.
        /// </summary>
        protected override bool PerformValidation()
        {
            string firstValue = ReadNumeral();
            if (string.IsNullOrEmpty(firstValue))
            {
                return false;
            }
            if (IsAtEnd)
            {
                return false;
            }
            _delimeter = CurrentCharacter;
            MoveToNext();
            string secondValue = ReadNumeral();
            if (string.IsNullOrEmpty(secondValue))
            {
                return false;
            }
            if (IsAtEnd || _delimeter != CurrentCharacter)
            {
                return false;
            }
            MoveToNext();
            string thirdValue = ReadNumeral();
            if (string.IsNullOrEmpty(thirdValue))
            {
                return false;
            }
            if (!IsAtEnd)
            {
                return false;
            }
            return CheckValues(firstValue, secondValue, thirdValue);
        }

        public char Delimiter { get { return _delimeter; } }
        public DatePart FirstValueKind { get; private set; }
        public DatePart SecondValueKind { get; private set; }
        public DatePart ThirdValueKind { get; private set; }

        private bool CheckValues(string firstValue, string secondValue, string thirdValue)
        {
            FirstValueKind = AnalyzeValue(firstValue, out _firstValue);
            SecondValueKind = AnalyzeValue(secondValue, out _secondValue);
            ThirdValueKind = AnalyzeValue(thirdValue, out _thirdValue);

            return CurrectCombinationExists();
        }

        private bool CurrectCombinationExists()
        {
            return CheckCombinationExists(FirstValueKind, SecondValueKind, ThirdValueKind);
        }

        /// <summary>
        /// Tries three orders: day-month-year, year-month-day (third value is the day) and
        /// month-day-year. For "2020.05.12" the first value is YearLong only, so only the second
        /// order matches, with 12 as the day and 5 as the month.
        /// </summary>
        public static bool CheckCombinationExists(DatePart firstValueKind, DatePart secondValueKind, DatePart thirdValueKind)
        {
            return
                IsCorrectDate(firstValueKind, secondValueKind, thirdValueKind) ||
                IsCorrectDate(thirdValueKind, secondValueKind, firstValueKind) ||
                IsCorrectDate(secondValueKind, firstValueKind, thirdValueKind);
        }

        public static bool IsCorrectDate(DatePart day, DatePart month, DatePart year)
        {
            return ((day & DatePart.Day) == DatePart.Day) &&
                ((month & DatePart.Month) == DatePart.Month) &&
                ((year & DatePart.YearLong) == DatePart.YearLong || (year & DatePart.YearShort) == DatePart.YearShort);
        }

        /// <summary>
        /// One value can fit several kinds: 5 is Day, Month and YearShort; 31 is Day and YearShort;
        /// 2020 is only YearLong; 100 fits none, so validation fails. Leading zeros count toward
        /// the length, so "0012" is also YearLong.
        /// </summary>
        private DatePart AnalyzeValue(string stringValue, out int value)
        {
            DatePart result = DatePart.None;
            int number = int.Parse(stringValue);
            if (number > 0 && number <= 31)
            {
                result = result | DatePart.Day;
            }
            if (number > 0 && number <= 12)
            {
                result = result | DatePart.Month;
            }
            if (stringValue.Length == 4 && number >= 0 && number <= 9999)
            {
                result = result | DatePart.YearLong;
            }
            if (number >= 0 && number <= 99)
            {
                result = result | DatePart.YearShort;
            }
            value = number;
            return result;
        }
    }
}
