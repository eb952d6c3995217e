/*
 * Attribute carrying a section, key and fallback text for a type, enum, field or property;
 * GetLocalizedName asks the provider currently held by LocalizationManager for the text.
 */
using System;
using System.Resources;

namespace GarteTo.Core.Localization
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum |
		AttributeTargets.Field | AttributeTargets.Property)]
	public class LocalizableNameAttribute : Attribute
	{
		string _localizationSection;
		string _localizationKey;
		string _defaultValue;

		public string LocalizationSection
		{
			get { return _localizationSection; }
		}

		public string LocalizationKey
		{
			get { return _localizationKey; }
		}

		public string DefaultValue
		{
			get { return _defaultValue; }
		}

		public LocalizableNameAttribute(string localizationSection, string localizationKey, string defaultValue)
		{
			_defaultValue = defaultValue;
			_localizationSection = localizationSection;
			_localizationKey = localizationKey;
		}

		/// <summary>
		/// Resolved on every call, so a provider swapped in later is used; with
		/// DefaultLocalizationProvider installed the result is DefaultValue.
		/// </summary>
		public string GetLocalizedName()
		{
			return LocalizationManager.LocalizationProvider.GetLocalizedString(LocalizationSection, LocalizationKey, DefaultValue);
		}
	}
}
