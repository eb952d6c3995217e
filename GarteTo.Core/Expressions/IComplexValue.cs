/*
 * Contract for an object value: unwrapping, comparison, equality, named properties and member
 * function calls.
 */
namespace GarteTo.Core.Expressions
{
	public interface IComplexValue
	{
		object GetValue();
		int CompareTo(object obj);
		bool EqualsTo(IComplexValue complexValue);
		CalculationValue GetProperty(string name);
		CalculationValue EvaluateMemberFunction(string name, CalculationValue[] arguments);
	}
}
