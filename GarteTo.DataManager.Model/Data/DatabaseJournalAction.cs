namespace GarteTo.DataManager.Model.Data
{
	/// <summary>
	/// Compared against the same journal column as DatabaseAction, so the values are its values.
	/// </summary>
	public enum DatabaseJournalAction
	{
		Add = DatabaseAction.NewRow,
		Edit = DatabaseAction.FieldUpdate,
		Delete = DatabaseAction.RowDeleted
	}
}
