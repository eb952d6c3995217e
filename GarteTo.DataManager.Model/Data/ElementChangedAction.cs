namespace GarteTo.DataManager.Model.Data
{
	/// <summary>
	/// Change made to a template element; the values are those of TableUpdateAction.
	/// </summary>
	public enum ElementChangedAction
	{
		Add = TableUpdateAction.Add,
		Delete = TableUpdateAction.Remove,
		Update = TableUpdateAction.Update
	}
}
