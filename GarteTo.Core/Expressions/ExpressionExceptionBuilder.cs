/*
 * Builds, but does not throw, the exceptions used by expression parsing and calculation, returning
 * each as an Exception. Syntax errors become InvalidSyntaxException, which carries the character
 * position separately from the text. InvalidExpression instead puts the position into its message
 * and returns an InvalidExpressionException. Calculation errors (missing members, failed
 * conversions, wrong parameter counts or types, unsupported operators) become CalculateException
 * with no position. Every message is looked up through LocalizationManager.LocalizationProvider
 * when the exception is built, so it follows whatever provider is set then; the builder keeps no
 * state besides one constant.
 */
using System;
using GarteTo.Core.Localization;
using GarteTo.Core.Expressions.Exceptions;

namespace GarteTo.Core.Expressions
{
    /// <summary>
    /// Each message is looked up by key in the framework expression section, with the English text
    /// used as a fallback; format placeholders must match the arguments passed.
    /// </summary>
    public class ExpressionExceptionBuilder
	{
		/// <summary>
		/// Every lookup below uses this section together with its own key, so changing the section
		/// or any key string moves that message away from its existing translations and leaves it
		/// showing the English fallback.
		/// </summary>
		private const string FrameworkExpressionSection = "FrameworkExpressionsExceptions";
		
		
		/// <summary>
		/// The constructor does nothing, so any instance behaves the same as any other.
		/// </summary>
		public ExpressionExceptionBuilder()
		{
		}
		
		/// <summary>
		/// The expected text fills placeholder 0, e.g. ")" gives "Expected ')'" with the English
		/// text; the position goes only to the exception, not into the message.
		/// </summary>
		public Exception Expected(int errorPosition, string expected)
		{
			return new InvalidSyntaxException(String.Format(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, "Expected", "Expected '{0}'"), expected), errorPosition);
		}

		public Exception IdentifierExpected(int errorPosition)
		{
			return new InvalidSyntaxException(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, "IdentifierExpected", "Identifier expected"), errorPosition);
		}

		public Exception ObjectOrFunctionExpected(int errorPosition)
		{
			return new InvalidSyntaxException(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, "ObjectOrFunctionExpected", "Object or function expected"), errorPosition);
		}
		
		/// <summary>
		/// The single character is formatted as text, e.g. '#' gives "Invalid symbol '#'".
		/// </summary>
		public Exception InvalidSymbol(int errorPosition, char ivalidSymbol)
		{
			return new InvalidSyntaxException(String.Format(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, "InvalidSymbol", "Invalid symbol '{0}'"), ivalidSymbol), errorPosition);
		}
		
		public Exception PropertyOrMethodRequired(int errorPosition)
		{
			return new InvalidSyntaxException(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, "PropertyOrMethodRequired", "Object member or function required"), errorPosition);
		}

		public Exception SyntaxError(int errorPosition)
		{
			return new InvalidSyntaxException(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, "SyntaxError", "Syntax error"), errorPosition);
		}
		
		/// <summary>
		/// The position is placeholder 0 and the message is placeholder 1, e.g. 5 and "bad token"
		/// give "Error in expression: Position = 5 with error message bad token".
		/// </summary>
		public Exception InvalidExpression(int errorPosition, string errorMessage)
		{
			return new InvalidExpressionException(String.Format(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, "InvalidExpression", "Error in expression: Position = {0} with error message {1}"), errorPosition, errorMessage));
		}
		
		public Exception CanNotGetPropertyValue(string propertyName)
		{
			return new CalculateException(String.Format(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, "CanNotGetPropertyValue", "Cannot get value for '{0}' property"), propertyName));
		}
		
		public Exception PropertyNotFound(string propertyName)
		{
			return new CalculateException(String.Format(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, "PropertyNotFound", "Property '{0}' not found"), propertyName));
		}

		public Exception ValueCanNotBeNull()
		{
			return new CalculateException(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, "ValueCanNotBeNull", "Value cannot be null."));
		}

		public Exception ObjectNotFound(string objectName)
		{
			return new CalculateException(String.Format(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, "ObjectNotFound", "Object '{0}' not found"), objectName));
		}
		
		public Exception MethodNotFound(string methodName)
		{
			return new CalculateException(String.Format(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, "MethodNotFound", "Method '{0}' not found"), methodName));
		}
		
		public Exception FunctionNotFound(string functionName)
		{
			return new CalculateException(String.Format(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, "FunctionNotFound", "Function '{0}' not found"), functionName));
		}
		
		public Exception AmbiguousMatchFound(string memberName)
		{
			return new CalculateException(String.Format(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, "AmbiguousMatchFound", "Ambiguous match found for '{0}'"), memberName));
		}
		
		/// <summary>
		/// ValueType here resolves to the expressions' own ValueType, not System.ValueType, because
		/// types in the enclosing namespace take precedence over the using System import.
		/// destinationType must not be null, since its FullName is read, which gives a
		/// namespace-qualified name such as System.Int32.
		/// </summary>
		public Exception CanNotConvert(ValueType sourceType, Type destinationType)
		{
			return new CalculateException(String.Format(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, "CanNotConvert", "Cannot convert {0} to {1}"), sourceType.ToString(), destinationType.FullName));
		}
		
		public Exception CanNotConvertNull(Type destinationType)
		{
			// This is the null-source counterpart of CanNotConvert, with its own key and the same
			// FullName rule for the destination type.
			return new CalculateException(String.Format(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, "CanNotConvertNull", "Cannot convert null to {0}."), destinationType.FullName));
		}
		
		/// <summary>
		/// Placeholder 0 is the function name and 1 the required count, e.g. "Function 'iif' 3
		/// parameters required".
		/// </summary>
		public Exception FunctionHasInvalidParameterCount(string functionName, int parameterCount)
		{
			return new CalculateException(String.Format(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, "FunctionHasInvalidParameterCount", "Function '{0}' {1} parameters required"), functionName, parameterCount));
		}
		
		/// <summary>
		/// This overload has no count, so it uses the separate key
		/// FunctionHasInvalidParameterCountClear to keep its translation apart from the one for the
		/// overload with a count.
		/// </summary>
		public Exception FunctionHasInvalidParameterCount(string functionName)
		{
			return new CalculateException(String.Format(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, "FunctionHasInvalidParameterCountClear", "Function '{0}' has invalid parameters count"), functionName));
		}
		
		public Exception FunctionHasInvalidTypeParameters(string functionName)
		{
			return new CalculateException(String.Format(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, "FunctionHasInvalidTypeParameters", "Function '{0}' has incorrect type parameters"), functionName));
		}

		/// <summary>
		/// The placeholder order differs from the argument order: the parameter number is 0 and the
		/// function name is 1.
		/// </summary>
		public Exception FunctionParameterHasInvalidType(string functionName, int parameterNumber, Type distinationType)
		{			
			// For example, ("round", 2, typeof(int)) gives "The 2 parameter for function 'round'
			// has incorrect type. The parameter can not cast to type System.Int32."
			return new CalculateException(String.Format(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, "FunctionParameterHasInvalidType", "The {0} parameter for function '{1}' has incorrect type. The parameter can not cast to type {2}."), parameterNumber, functionName, distinationType.FullName));
		}
		
		public Exception FunctionRequeredOddParameterCount(string functionName)
		{
			// The lookup key is spelled FunctionRequiredOddParameterCount, unlike the method name;
			// translations are matched on the key string only.
			return new CalculateException(String.Format(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, "FunctionRequiredOddParameterCount", "Function '{0}' odd numbers parameters required"), functionName));
		}

		public Exception FunctionOneOrTwoParametersRequered(string functionName)
		{
			return new CalculateException(String.Format(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, "FunctionOneOrTwoParametersRequered", "Function '{0}' one or two parameters required"), functionName));
		}

		
		/// <summary>
		/// The two overloads use different keys, one for an operator with two argument types and
		/// one for an operator with a single argument type; each type is formatted with its
		/// ToString.
		/// </summary>
		public Exception CannotPerformOperator(ValueType type1, ValueType type2)
		{
			return new CalculateException(String.Format(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, "InvalidOperatorForValuesOfTypes", "Invalid operator for arguments of type '{0}' and '{1}'"), type1, type2));
		}

		public Exception CannotPerformOperator(ValueType type)
		{
			return new CalculateException(String.Format(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, "InvalidOperatorForValueOfType", "Invalid operator for argument of type '{0}'"), type));
		}

		public Exception ObjectCannotBeUsedInExpressions(string objectName)
		{
			// The text speaks of a field even though the parameter is named objectName; this
			// message is for a name that exists but may not be used in expressions.
			return new CalculateException(String.Format(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, "ObjectCannotBeUsedInExpressions", "Field '{0}' cannot be used in expressions"), objectName));
		}

        public Exception FieldNotFoundExpressions(string objectName)
        {
            // This message is for a field name that was not found at all, under its own key, so
            // the two field messages can be translated separately.
            return new CalculateException(String.Format(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, "FieldNotFoundInExpressions", "Field '{0}' was not found"), objectName));
        }

	    /// <summary>
	    /// The message itself is used as the lookup key, so it is shown as given unless a
	    /// translation exists for it.
	    /// </summary>
	    public Exception CustomError(string errorMessage)
	    {
            // String.Format is not applied here, so braces in errorMessage remain literal text and
            // do not need to match any arguments.
            return new CalculateException(LocalizationManager.LocalizationProvider.GetLocalizedString(FrameworkExpressionSection, errorMessage, errorMessage));
	    }
	}
}
