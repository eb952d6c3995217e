using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.MetaTypes
{
	/// <summary>
	/// A file; in expressions it stands for the field that holds it.
	/// </summary>
	[StoredClass("FileMetaType")]
	public class FileMetaType : BlobMetaType
	{
		public override bool CanBeUsedInExpressions
		{
			get { return true; }
		}

		public override CalculablePresenterMode MetaTypeCalculablePresenter
		{
			get { return CalculablePresenterMode.File; }
		}
	}
}
