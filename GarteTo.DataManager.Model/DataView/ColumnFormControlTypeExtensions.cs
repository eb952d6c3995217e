using GarteTo.DataManager.Model.Template.FormControls;

namespace GarteTo.DataManager.Model.DataView
{
	public static class ColumnFormControlTypeExtensions
	{
		/// <summary>
		/// Enum fields hold the id of a list item rather than a value of their own.
		/// </summary>
		public static bool IsEnumField(this ColumnFormControlType type)
		{
			return type == ColumnFormControlType.SimpleDropdown;
		}
	}
}
