namespace GarteTo.DataManager.Model.Template
{
	/// <summary>
	/// Функциональное назначение формы.
	/// </summary>
	public enum FormKind
	{
		/// <summary>
		/// Планшетная форма.
		/// </summary>
		Tablet = 0,

		/// <summary>
		/// Мобильная форма. 
		/// </summary>
		Mobile = 1,

		Entry = Tablet,
		EditingForm = Tablet
	}
}
