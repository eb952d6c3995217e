using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.MetaTypes
{
	/// <summary>
	/// Yes or no, stored as INTEGER 1 or 0 and shown as a checkbox.
	/// </summary>
	[StoredClass("BooleanMetaType")]
	public class BooleanMetaType : MetaType
	{
		public override CalculablePresenterMode MetaTypeCalculablePresenter
		{
			get { return CalculablePresenterMode.Checkbox; }
		}

		public override ElementaryType GetElementaryType()
		{
			return ElementaryType.Boolean;
		}
	}
}
