namespace GarteTo.DataManager.Model.Template.FormControls
{
	/// <summary>
	/// Контрол на форме данных, который имеет имя. 
	/// </summary>
	public interface INamedControl
	{
		/// <summary>
		/// Имя объекта контрола. 
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Текущий контрол контролирует указанный, если они указывают на один и тот же объект.
		/// </summary>
		/// <param name="item">Контрол, который проверяется на зависимость.</param>
		bool CurrentIsControlOf(object item);
	}
}
