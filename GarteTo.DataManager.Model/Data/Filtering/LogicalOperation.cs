/*
 * Names the two logical operators, each with a localizable name; values start at 1, so the default
 * value 0 matches no member.
 */
using GarteTo.Core.Localization;

namespace GarteTo.DataManager.Model.Data.Filtering
{
	public enum LogicalOperation
	{
		[LocalizableName("LogicalOperation", "and", "and")]
		And = 1,

		[LocalizableName("LogicalOperation", "or", "or")]
		Or = 2
	}
}
