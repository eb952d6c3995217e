/*
 * Turns "hours:minutes", with optional ":seconds" and an am/pm suffix, into a TimeSpan.
 * PerformValidation splits the text into up to three digit groups and a trailing rest. CheckValues
 * parses these into the fields that Parse reads, so Parse always validates again before building
 * its result.
 */
using System;

namespace GarteTo.Core.Data
{
    /// <summary>
    /// Класс, предназначенный для конвертации строки в TimeSpan.
    /// <BR/>Поддерживаемые форматы времени:
    /// <BR/>hh:mm:ss
    /// <BR/>hh:mm:ss am/pm
    /// <BR/>hh:mm
    /// <BR/>hh:mm am/pm
    /// </summary>
    public class TimeParser : Parser
    {
        public const char TimeDelimeter = ':';

        /// <summary>
        /// Filled by CheckValues during validation; hours are already in 24-hour form.
        /// </summary>
        private int _hoursValue;
        private int _minutesValue;
        private int _secondsValue;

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
            if (CurrentCharacter != TimeDelimeter)
            {
                return false;
            }
            MoveToNext();
            string secondValue = ReadNumeral();
            if (string.IsNullOrEmpty(secondValue))
            {
                return false;
            }

            if (IsAtEnd)
            {
                return CheckValues(firstValue, secondValue, string.Empty, string.Empty);
            }

            string thirdValue = string.Empty;
            // Without a second colon, the characters after the minutes go straight to the suffix
            // check, so both "9:05 pm" and "9:05pm" are read.
            if (TimeDelimeter == CurrentCharacter)
            {
                MoveToNext();
                thirdValue = ReadNumeral();
                if (string.IsNullOrEmpty(thirdValue))
                {
                    return false;
                }
            }
            // Trimmed and lowercased so " PM " matches "pm"; an empty rest means a 24-hour time.
            string restString = ReadRestOfString().Trim().ToLower();

            return CheckValues(firstValue, secondValue, thirdValue, restString);
        }

        private bool CheckValues(string firstValue, string secondValue, string thirdValue, string restString)
        {
            // A digit run too long for an int is no valid time either.
            if (!int.TryParse(firstValue, out _hoursValue) || !int.TryParse(secondValue, out _minutesValue))
            {
                return false;
            }
            // Reset so a two-part time gets zero seconds instead of the value left from an earlier
            // string.
            _secondsValue = 0;
            if (!string.IsNullOrEmpty(thirdValue) && !int.TryParse(thirdValue, out _secondsValue))
            {
                return false;
            }

            // In 12-hour form only hours 1 to 12 exist; 12 am becomes 0 and 12 pm becomes 12. For
            // example, 3 pm becomes 15, and 0 am or 13 am is rejected.
            if (!string.IsNullOrEmpty(restString))
            {
                if (_hoursValue < 1 || _hoursValue > 12)
                {
                    return false;
                }
                if (_hoursValue == 12)
                {
                    _hoursValue = 0;
                }
                if (restString == "pm")
                {
                    _hoursValue += 12;
                }
                else if (restString != "am") {// We have some strange symbols in the end.
                    return false;
                }
            }
            // These ranges apply to both forms: "23:59:59" passes, while "24:00" or "10:60" fails.
            return (_hoursValue >= 0 && _hoursValue <= 23) && (_minutesValue >= 0 && _minutesValue <= 59) && (_secondsValue >= 0 && _secondsValue <= 59);
        }

        /// <summary>
        /// Throws ArgumentException when the text fails validation; otherwise it returns the fields
        /// set by that validation.
        /// </summary>
        public TimeSpan Parse(string text)
        {
            if (!ValidateString(text))
            {
                throw new ArgumentException("String does not represent correct date");
            }
            return new TimeSpan(_hoursValue, _minutesValue, _secondsValue);
        }
    }
}
