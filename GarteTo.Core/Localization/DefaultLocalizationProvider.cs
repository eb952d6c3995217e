/*
 * Fallback provider that ignores section and key and always returns the given default.
 */
namespace GarteTo.Core.Localization
{
	public class DefaultLocalizationProvider : ILocalizationProvider
	{
		public string GetLocalizedString(string section, string key, string defaultValue)
		{
			return defaultValue;
		}
	}
}
