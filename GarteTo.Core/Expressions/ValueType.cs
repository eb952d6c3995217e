/*
 * Kinds of calculation values, including Complex, LoadDelayed and Error.
 */
namespace GarteTo.Core.Expressions
{
	public enum ValueType
	{
		Bool,
		Double,
		String,
		Date,
		Time,
		Null,
		
		Complex,
		LoadDelayed,
		
		Error,
	}
}
