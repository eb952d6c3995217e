/*
 * Call Validate with a value, then read IsCorrect and ErrorMessage for the result.
 */
namespace GarteTo.DataManager.Model.ModelPropertyValidation
{
	public interface IPropertyValidator
	{
		void Validate(object value);

		bool IsCorrect { get; }

		string ErrorMessage { get; }
	}
}
