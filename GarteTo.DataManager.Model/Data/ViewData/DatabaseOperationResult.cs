/*
 * Success is an alias of OK, and both are 0; Error is 100 and LocatingEntityError is 101.
 */
namespace GarteTo.DataManager.Model.Data.ViewData
{
	public enum DatabaseOperationResult
	{
		OK = 0,
		Error = 100,
		Success = OK,
		LocatingEntityError = 101
	}
}
