using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.MetaTypes
{
	/// <summary>
	/// A web address; one without a scheme is taken as http.
	/// </summary>
	[StoredClass("HyperlinkMetaType")]
	public class HyperlinkMetaType : LinkMetaType
	{
		public override CalculablePresenterMode MetaTypeCalculablePresenter
		{
			get { return CalculablePresenterMode.Hyperlink; }
		}

		public static string GetLink(string value)
		{
			return value.Contains("://") ? value : "http://" + value;
		}
	}
}
