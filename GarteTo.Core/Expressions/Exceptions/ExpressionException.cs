/*
 * Exception types for expressions, all derived from ExpressionException, so a single catch of that
 * type also covers calculation, invalid-expression and syntax errors.
 */
using System;

namespace GarteTo.Core.Expressions.Exceptions
{
    /// <summary>
    /// Can wrap an inner exception, which InvalidExpressionException and InvalidSyntaxException
    /// cannot.
    /// </summary>
    public class CalculateException : ExpressionException
    {
        public CalculateException(string message) : base(message)
        {
        }

        public CalculateException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class ExpressionException : Exception
    {
        public ExpressionException()
            : base()
        {
        }

        public ExpressionException(string message)
            : base(message)
        {
        }

        public ExpressionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    public class InvalidExpressionException : ExpressionException
    {
        public InvalidExpressionException()
            : base()
        {
        }

        public InvalidExpressionException(string message)
            : base(message)
        {
        }
    }

    public class InvalidSyntaxException : ExpressionException
    {
        /// <summary>
        /// Position given by whoever raises the syntax error; the parameterless constructor leaves
        /// it at 0.
        /// </summary>
        private int position;

        public InvalidSyntaxException()
            : base()
        {
            position = 0;
        }

        public InvalidSyntaxException(string message, int position)
            : base(message)
        {
            this.position = position;
        }

        public int Position { get { return position; } }
    }
}
