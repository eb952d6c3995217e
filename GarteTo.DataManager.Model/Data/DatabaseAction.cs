using GarteTo.DataManager.Model.Data.Sync;

namespace GarteTo.DataManager.Model.Data
{
	/// <summary>
	/// Action of a data journal record, stored as an integer. The values are those of
	/// UpdateAction, and names that mean the same share a value.
	/// </summary>
	public enum DatabaseAction
	{
		NewRow = UpdateAction.RecordAdded,
		FieldUpdate = UpdateAction.FieldChanged,
		CellModified = FieldUpdate,
		RowDeleted = UpdateAction.RecordRemoved
	}
}
