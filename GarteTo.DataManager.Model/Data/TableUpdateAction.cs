/*
 * Table change kinds with implicit values: Update 0, Add 1, Remove 2, PropertiesChanges 3.
 */
namespace GarteTo.DataManager.Model.Data
{
	public enum TableUpdateAction
	{
		Update,
		Add,
		Remove,
		PropertiesChanges
	}
}
