/*
 * Base for parsers that walk a string one character at a time. ValidateString loads the text,
 * rewinds to its start and hands control to the subclass's PerformValidation, which moves through
 * the text with IsAtEnd, CurrentCharacter, MoveToNext and the two readers.
 */
using System.Text;

namespace GarteTo.Core.Data
{
    /// <summary>
    /// Абстрактный класс парсера.
    /// </summary>
    public abstract class Parser
    {
        #region Data

        private string _text;
        private int _position;

        #endregion


        protected abstract bool PerformValidation();

        public bool IsAtEnd
        {
            get { return _position >= _text.Length; }
        }

        /// <summary>
        /// Valid only while IsAtEnd is false, so callers check IsAtEnd first.
        /// </summary>
        public char CurrentCharacter
        {
            get { return _text[_position]; }
        }

        public bool MoveToNext()
        {
            _position++;
            return !IsAtEnd;
        }

        public bool ValidateString(string text)
        {
            _text = text;
            _position = 0;

            return PerformValidation();
        }

        /// <summary>
        /// Takes the longest run of digits from the current position. If the current character is
        /// not a digit or the text has ended, it returns an empty string and does not move.
        /// </summary>
        protected string ReadNumeral()
        {
            var result = new StringBuilder();
            while (!IsAtEnd && char.IsDigit(CurrentCharacter))
            {
                result.Append(CurrentCharacter);
                MoveToNext();
            }
            return result.ToString();
        }

        protected string ReadRestOfString()
        {
            if (IsAtEnd)
            {
                return string.Empty;
            }
            string result = _text.Substring(_position);
            _position = _text.Length;
            return result;
        }
    }
}
