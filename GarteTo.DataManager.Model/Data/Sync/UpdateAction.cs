/*
 * Record-level change kinds: added is 0, field changed is 1, and removed is 2.
 */
namespace GarteTo.DataManager.Model.Data.Sync
{
	public enum UpdateAction
	{
		RecordAdded,

		FieldChanged,

		RecordRemoved
	}
}
