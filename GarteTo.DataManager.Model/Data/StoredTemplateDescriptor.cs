using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.Model.Data
{
	/// <summary>
	/// A template offered for new databases. NeedLocalize tells whether Caption is a
	/// localization key rather than the text to show.
	/// </summary>
	public abstract class StoredTemplateDescriptor
	{
		public string UniqueName { get; set; }
		public string Caption { get; set; }
		public bool NeedLocalize { get; set; }

		public abstract Template.Template GetTemplate();

		public abstract ImageHolder GetImageHolder();

		public abstract bool GetCanBeDeleted();
	}
}
