/*
 * A link meta type whose calculable presenter is the email mode; GetLink turns a value into a link
 * by putting "mailto:" in front of it unchanged.
 */
using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.MetaTypes
{
	/// <summary>
	/// An email address.
	/// </summary>
	[StoredClass("EmailMetaType")]
	public class EmailMetaType : LinkMetaType
	{
		public override CalculablePresenterMode MetaTypeCalculablePresenter
		{
			get { return CalculablePresenterMode.Email; }
		}

		public static string GetLink(string value)
		{
			return "mailto:" + value;
		}
	}
}
