/*
 * Looks up a string by section and key, and takes a default value.
 */
namespace GarteTo.Core.Localization
{
    public interface ILocalizationProvider
    {
        string GetLocalizedString(string section, string key, string defaultValue);
    }
}
