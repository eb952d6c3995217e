/*
 * Outcome of an operation: OK, Cancelled, Neutral or Failure.
 */
namespace GarteTo.Core
{
	public enum ResultStatus
	{
		OK,
		Cancelled,
		Neutral,
		Failure
	}
}
