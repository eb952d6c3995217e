/*
 * Looks up a named object and returns it as a CalculationValue.
 */
namespace GarteTo.Core.Expressions
{
	public interface IExpressionSite
	{
		CalculationValue GetObject(string name);		
	}
}
