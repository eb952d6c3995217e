/*
 * Pairs a token kind with the source text it was read from, as an immutable value.
 */
namespace GarteTo.Core.Expressions
{
	public struct Lexeme
	{
		private Token token;
		private string text;

		public Lexeme(Token token, string text)
		{
			this.token = token;
			this.text = text;
		}

		public Token Token
		{
			get { return token; }
		}

		public string Text
		{
			get { return text; }
		}

	}
}
