/*
 * Describes the blank template, which cannot be deleted: it returns a new empty Template, skips
 * localization and shows the built-in "Blank_ico" image.
 */
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.DataLayer
{
	public class BlankTemplateDescriptor : StoredTemplateDescriptor
	{
		private const string ImageResourceName = "Blank_ico";

		public BlankTemplateDescriptor()
		{
			// Blank templates carry no text that needs translating.
			NeedLocalize = false;
		}

		public override Template GetTemplate()
		{
			return new Template();
		}

		public override ImageHolder GetImageHolder()
		{
			return new BuiltInImageHolder { ResourceName = ImageResourceName };
		}

		public override bool GetCanBeDeleted()
		{
			return false;
		}
	}
}
