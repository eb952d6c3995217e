using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.MetaTypes
{
	/// <summary>
	/// An image; in expressions it stands for the field that holds it.
	/// </summary>
	[StoredClass("PictureMetaType")]
	public class PictureMetaType : BlobMetaType
	{
		public override bool CanBeUsedInExpressions
		{
			get { return true; }
		}

		public override CalculablePresenterMode MetaTypeCalculablePresenter
		{
			get { return CalculablePresenterMode.Picture; }
		}
	}
}
