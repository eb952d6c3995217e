using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.MetaTypes
{
	/// <summary>
	/// A phone number; spaces are left out of the link.
	/// </summary>
	[StoredClass("PhoneMetaType")]
	public class PhoneMetaType : LinkMetaType
	{
		public override CalculablePresenterMode MetaTypeCalculablePresenter
		{
			get { return CalculablePresenterMode.Phone; }
		}

		public static string GetLink(string value)
		{
			return "tel:" + value.Replace(" ", string.Empty);
		}
	}
}
