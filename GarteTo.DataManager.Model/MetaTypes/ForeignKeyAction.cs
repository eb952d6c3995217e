/*
 * NoAction aliases Restrict, so both are 1; SetNull is 0 and Cascade is 2.
 */
namespace GarteTo.DataManager.Model.MetaTypes
{
	public enum ForeignKeyAction
	{
		SetNull,
		Restrict,
		Cascade,
		NoAction = Restrict
	}
}
