/*
 * Whether the currency mark is placed before (0) or after (1) the value, with localizable names.
 */
using GarteTo.Core.Localization;

namespace GarteTo.DataManager.Model.MetaTypes
{
	public enum CurrencyMarkPlace
	{
		[LocalizableName("ModelCurrencyProperties", "Before", "Before")] Before = 0,
		[LocalizableName("ModelCurrencyProperties", "After", "After")] After = 1
	}
}
