namespace GarteTo.DataManager.Model.Template.FormControls
{
	/// <summary>
	/// Kind of editor a column is shown with.
	/// </summary>
	public enum ColumnFormControlType
	{
		Default,
		SimpleDropdown
	}
}
