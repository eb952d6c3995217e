/*
 * Turns expression text into an AtomExp tree that is evaluated elsewhere. There is one method per
 * precedence level, and each calls the next tighter level to read its operands. All of them share
 * the scanner and the current lexeme. Each method expects current to be the first token of its
 * construct and leaves current on the first token after it. The static Parse is the only entry
 * point, and each parser instance is used for a single text.
 */
using System.Collections.Generic;
using System.Globalization;
using GarteTo.Core.Expressions.ExpressionTree;
using GarteTo.Core.Expressions.ExpressionTree.Operators;

namespace GarteTo.Core.Expressions
{
	/// <summary>
	/// Recursive-descent parser from expression text to a tree. Precedence from the tightest:
	/// ^, unary minus, * / Mod, + - &amp;, comparisons, Not, And, Or; so -2 ^ 2 is -4, and the
	/// exponent may carry its own sign (2 ^ -1). ^ groups to the right, the other binary operators
	/// to the left. A syntax error is thrown as InvalidSyntaxException with the zero-based
	/// position where it was found.
	/// </summary>
	public class ExpressionParser
	{
		/// <summary>
		/// Pull-based: the parser asks for one lexeme at a time through MoveNext.
		/// </summary>
		private ExpressionScanner scanner;
		/// <summary>
		/// One token of lookahead; every parsing decision is made from this lexeme alone.
		/// </summary>
		private Lexeme current;
		private ExpressionExceptionBuilder exceptionBuilder = new ExpressionExceptionBuilder();

		private ExpressionParser(string text)
		{
			scanner = new ExpressionScanner(text);
			// Loads the first lexeme so that ParseOr can look at it straight away.
			MoveNext();
		}

		public static AtomExp Parse(string text)
		{
			var parser = new ExpressionParser(text);
			// Example: "1 + 2)" parses 1 + 2 and stops at the closing bracket, which the check
			// below then rejects.
			AtomExp result = parser.ParseOr();

			// Anything left after a complete expression cannot be joined to it.
			if (parser.current.Token != Token.ScanEnd)
				throw parser.exceptionBuilder.SyntaxError(parser.scanner.LexemePosition);

			return result;
		}

		private void MoveNext()
		{
			current = scanner.Next();
		}

		/// <summary>
		/// Consumes the token only when it matches. On a mismatch the error carries the position of
		/// the lexeme actually found and the text that was expected.
		/// </summary>
		private void Expect(Token token, string text)
		{
			if (current.Token != token)
				throw exceptionBuilder.Expected(scanner.LexemePosition, text);
			MoveNext();
		}

		private AtomExp ParseOr()
		{
			AtomExp result = ParseAnd();
			// The loop builds a left-leaning tree: a Or b Or c becomes Or(Or(a, b), c).
			while (current.Token == Token.Or)
			{
				MoveNext();
				result = new OrOperatorExp(result, ParseAnd());
			}
			return result;
		}

		private AtomExp ParseAnd()
		{
			AtomExp result = ParseNot();
			while (current.Token == Token.And)
			{
				MoveNext();
				result = new AndOperatorExp(result, ParseNot());
			}
			return result;
		}

		private AtomExp ParseNot()
		{
			if (current.Token == Token.Not)
			{
				MoveNext();
				// Recursing allows Not Not x. Because the operand is parsed at comparison level,
				// Not a = b means Not (a = b).
				return new NotOperatorExp(ParseNot());
			}
			return ParseComparison();
		}

		private AtomExp ParseComparison()
		{
			AtomExp result = ParseAdditive();
			// Comparisons chain left to right with no special meaning: a < b < c compares the
			// result of a < b with c.
			while (true)
			{
				Token token = current.Token;
				if (token != Token.Equals && token != Token.NotEquals && token != Token.Less && token != Token.LessEquals
					&& token != Token.Greater && token != Token.GreaterEquals)
					return result;

				MoveNext();
				AtomExp right = ParseAdditive();
				switch (token)
				{
					case Token.Equals: result = new EqualsOperatorExp(result, right); break;
					case Token.NotEquals: result = new NotEqualsOperatorExp(result, right); break;
					case Token.Less: result = new LessOperatorExp(result, right); break;
					case Token.LessEquals: result = new LessEqualsOperatorExp(result, right); break;
					case Token.Greater: result = new GreaterOperatorExp(result, right); break;
					default: result = new GreaterEqualsOperatorExp(result, right); break;
				}
			}
		}

		private AtomExp ParseAdditive()
		{
			AtomExp result = ParseMultiplicative();
			while (true)
			{
				Token token = current.Token;
				// Concat shares the level of plus and minus, so "a" & 1 + 2 is ("a" & 1) + 2.
				if (token != Token.Plus && token != Token.Minus && token != Token.Concat)
					return result;

				MoveNext();
				AtomExp right = ParseMultiplicative();
				switch (token)
				{
					case Token.Plus: result = new PlusOperatorExp(result, right); break;
					case Token.Minus: result = new MinusOperatorExp(result, right); break;
					default: result = new ConcatOperatorExp(result, right); break;
				}
			}
		}

		private AtomExp ParseMultiplicative()
		{
			AtomExp result = ParseUnary();
			while (true)
			{
				Token token = current.Token;
				if (token != Token.Multiply && token != Token.Divide && token != Token.Mod)
					return result;

				MoveNext();
				AtomExp right = ParseUnary();
				switch (token)
				{
					case Token.Multiply: result = new MultiplyOperatorExp(result, right); break;
					case Token.Divide: result = new DivideOperatorExp(result, right); break;
					default: result = new ModOperatorExp(result, right); break;
				}
			}
		}

		private AtomExp ParseUnary()
		{
			// Recursion handles repeated signs: --3 becomes UnaryMinus(UnaryMinus(3)).
			if (current.Token == Token.Minus)
			{
				MoveNext();
				return new UnaryMinusOperatorExp(ParseUnary());
			}
			return ParsePower();
		}

		private AtomExp ParsePower()
		{
			AtomExp result = ParseMember();
			if (current.Token == Token.Power)
			{
				MoveNext();
				// The right side goes through ParseUnary, which calls back into ParsePower. This
				// makes 2 ^ 3 ^ 2 become 2 ^ (3 ^ 2) without a loop here.
				return new PowerOperatorExp(result, ParseUnary());
			}
			return result;
		}

		/// <summary>
		/// A primary followed by any number of .property and .method(args) parts.
		/// </summary>
		private AtomExp ParseMember()
		{
			AtomExp result = ParsePrimary();
			// Example: a.b.c(1) becomes MemberFunctionCall(PropertyRef(a, b), c, [1]).
			while (current.Token == Token.Dot)
			{
				MoveNext();
				if (current.Token != Token.Identifier)
					throw exceptionBuilder.PropertyOrMethodRequired(scanner.LexemePosition);

				string name = current.Text;
				MoveNext();
				// A name followed by an opening bracket is a method call; anything else ends this
				// part as a property read.
				if (current.Token == Token.OpeningRoundBracket)
					result = new MemberFunctionCallExp(result, name, ParseArguments());
				else
					result = new PropertyRefExp(result, name);
			}
			return result;
		}

		private AtomExp ParsePrimary()
		{
			AtomExp result;
			switch (current.Token)
			{
				case Token.Number:
					// The invariant culture makes the decimal separator a dot whatever the
					// machine's locale.
					result = new ConstExp(CalculationValue.Create(double.Parse(current.Text, CultureInfo.InvariantCulture)));
					break;
				case Token.String:
					result = new ConstExp(CalculationValue.Create(current.Text));
					break;
				case Token.True:
					result = new ConstExp(CalculationValue.Create(true));
					break;
				case Token.False:
					result = new ConstExp(CalculationValue.Create(false));
					break;
				case Token.Null:
					result = new ConstExp(CalculationValue.CreateNull());
					break;
				// Cases that consume their own closing token return directly. The single-token
				// cases break to the shared MoveNext at the end.
				case Token.OpeningRoundBracket:
					MoveNext();
					result = ParseOr();
					Expect(Token.ClosingRoundBracket, ")");
					return result;
				case Token.OpeningSquareBracket:
					// The scanner returns the whole text up to the closing bracket as one name.
					MoveNext();
					// Square brackets with nothing inside are rejected, rather than producing an
					// object reference with no name.
					if (current.Text.Length == 0)
						throw exceptionBuilder.IdentifierExpected(scanner.LexemePosition);
					result = new ObjectRefExp(current.Text);
					MoveNext();
					Expect(Token.ClosingSquareBracket, "]");
					return result;
				case Token.Identifier:
					string name = current.Text;
					MoveNext();
					// The same lookahead as in ParseMember: a bracket right after the name makes
					// it a function call.
					if (current.Token == Token.OpeningRoundBracket)
						return new FunctionCallExp(name, ParseArguments());
					return new ObjectRefExp(name);
				default:
					throw exceptionBuilder.ObjectOrFunctionExpected(scanner.LexemePosition);
			}
			MoveNext();
			return result;
		}

		/// <summary>
		/// Reads (arg, arg, ...) starting at the opening bracket; () gives no arguments.
		/// </summary>
		private AtomExp[] ParseArguments()
		{
			// Precondition: current is the opening bracket, which the MoveNext below skips.
			var arguments = new List<AtomExp>();
			MoveNext();
			if (current.Token != Token.ClosingRoundBracket)
			{
				arguments.Add(ParseOr());
				// Each argument is a full expression. A trailing comma, as in f(1,), fails because
				// ParsePrimary then meets the closing bracket.
				while (current.Token == Token.Comma)
				{
					MoveNext();
					arguments.Add(ParseOr());
				}
			}
			Expect(Token.ClosingRoundBracket, ")");
			return arguments.ToArray();
		}
	}
}
