using System.Text;

namespace GarteTo.Core.Expressions
{
	/// <summary>
	/// Splits expression text into lexemes, one per call to Next; at the end of the text ScanEnd
	/// is returned, and again on every later call.
	/// </summary>
	internal class ExpressionScanner
	{
		private string text;
		private int position;
		private int lexemePosition;
		private Token lastToken = Token.ScanEnd;
		private ExpressionExceptionBuilder exceptionBuilder = new ExpressionExceptionBuilder();

		public ExpressionScanner(string text)
		{
			this.text = text;
		}

		/// <summary>
		/// Zero-based position in the text where the lexeme last returned by Next starts.
		/// </summary>
		public int LexemePosition
		{
			get { return lexemePosition; }
		}

		public Lexeme Next()
		{
			// Everything between square brackets is one name, spaces and symbols included; the
			// closing bracket is scanned as a token of its own afterwards.
			if (lastToken == Token.OpeningSquareBracket)
			{
				lexemePosition = position;
				while (position < text.Length && text[position] != ']')
				{
					position++;
				}
				return Yield(Token.Identifier, text.Substring(lexemePosition, position - lexemePosition));
			}

			while (position < text.Length && char.IsWhiteSpace(text[position]))
			{
				position++;
			}
			lexemePosition = position;

			if (position >= text.Length)
				return Yield(Token.ScanEnd, string.Empty);

			char c = text[position];

			if (char.IsDigit(c))
				return Yield(Token.Number, ReadNumber());

			if (char.IsLetter(c) || c == '_')
				return ReadWord();

			if (c == '"')
				return Yield(Token.String, ReadString());

			position++;
			switch (c)
			{
				case '^': return Yield(Token.Power, "^");
				case '+': return Yield(Token.Plus, "+");
				case '-': return Yield(Token.Minus, "-");
				case '*': return Yield(Token.Multiply, "*");
				case '/': return Yield(Token.Divide, "/");
				case '&': return Yield(Token.Concat, "&");
				case '=': return Yield(Token.Equals, "=");
				case '(': return Yield(Token.OpeningRoundBracket, "(");
				case ')': return Yield(Token.ClosingRoundBracket, ")");
				case '[': return Yield(Token.OpeningSquareBracket, "[");
				case ']': return Yield(Token.ClosingSquareBracket, "]");
				case ',': return Yield(Token.Comma, ",");
				case '.': return Yield(Token.Dot, ".");
				case '<':
					if (Skip('='))
						return Yield(Token.LessEquals, "<=");
					if (Skip('>'))
						return Yield(Token.NotEquals, "<>");
					return Yield(Token.Less, "<");
				case '>':
					if (Skip('='))
						return Yield(Token.GreaterEquals, ">=");
					return Yield(Token.Greater, ">");
			}

			throw exceptionBuilder.InvalidSymbol(lexemePosition, c);
		}

		private Lexeme Yield(Token token, string lexemeText)
		{
			lastToken = token;
			return new Lexeme(token, lexemeText);
		}

		private bool Skip(char expected)
		{
			if (position < text.Length && text[position] == expected)
			{
				position++;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Digits with an optional fraction; the point belongs to the number only when a digit
		/// follows it, so 1.tostring() stays a member call.
		/// </summary>
		private string ReadNumber()
		{
			int start = position;
			while (position < text.Length && char.IsDigit(text[position]))
			{
				position++;
			}
			if (position + 1 < text.Length && text[position] == '.' && char.IsDigit(text[position + 1]))
			{
				position++;
				while (position < text.Length && char.IsDigit(text[position]))
				{
					position++;
				}
			}
			return text.Substring(start, position - start);
		}

		/// <summary>
		/// Keywords are matched without regard to case; any other word is an identifier.
		/// </summary>
		private Lexeme ReadWord()
		{
			int start = position;
			while (position < text.Length && (char.IsLetterOrDigit(text[position]) || text[position] == '_'))
			{
				position++;
			}
			string word = text.Substring(start, position - start);

			switch (word.ToLower())
			{
				case "and": return Yield(Token.And, word);
				case "or": return Yield(Token.Or, word);
				case "not": return Yield(Token.Not, word);
				case "mod": return Yield(Token.Mod, word);
				case "true": return Yield(Token.True, word);
				case "false": return Yield(Token.False, word);
				case "null": return Yield(Token.Null, word);
			}
			return Yield(Token.Identifier, word);
		}

		/// <summary>
		/// Returns the text between the quotes; a doubled quote inside stands for one quote.
		/// </summary>
		private string ReadString()
		{
			var result = new StringBuilder();
			position++;
			while (true)
			{
				if (position >= text.Length)
					throw exceptionBuilder.Expected(position, "\"");

				char c = text[position++];
				if (c == '"')
				{
					if (!Skip('"'))
						return result.ToString();
				}
				result.Append(c);
			}
		}
	}
}
