namespace GarteTo.Core.Localization
{
	/// <summary>
	/// Holds the provider every localized text goes through; a DefaultLocalizationProvider until a
	/// caller sets another.
	/// </summary>
	public static class LocalizationManager
	{
		static ILocalizationProvider _localizationProvider = new DefaultLocalizationProvider();

		public static ILocalizationProvider LocalizationProvider
		{
			get { return _localizationProvider; }
			set { _localizationProvider = value; }
		}
	}
}
