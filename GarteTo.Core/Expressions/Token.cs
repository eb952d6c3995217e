/*
 * Token kinds: arithmetic, comparison and logic operators, brackets, literals, comma, dot and
 * identifiers, plus ScanEnd.
 */
namespace GarteTo.Core.Expressions
{
	public enum Token
	{
		Power, Plus, Minus, Divide, Multiply, Mod, Concat, Less, LessEquals, Greater, GreaterEquals, Equals, NotEquals, 
		And, Or, Not, OpeningRoundBracket, ClosingRoundBracket, OpeningSquareBracket, ClosingSquareBracket,
		True, False, Comma, Dot, Identifier, Number, String, Null, ScanEnd 
	}
}
