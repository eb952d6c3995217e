/*
 * Display format kinds with localizable names; after Number = 1, Percentage and String take the
 * implicit values 2 and 3.
 */
using GarteTo.Core.Localization;

namespace GarteTo.DataManager.Model.MetaTypes
{
	public enum FormatType
	{
		[LocalizableName("ModelFormatDescriptorProperties", "NoneFormat", "None")] None = 0,
		[LocalizableName("ModelFormatDescriptorProperties", "NumberFormat", "Number")] Number = 1,
		[LocalizableName("ModelFormatDescriptorProperties", "PercentageFormat", "Percentage")] Percentage,
		[LocalizableName("ModelFormatDescriptorProperties", "StringFormat", "String")] String
	}
}
