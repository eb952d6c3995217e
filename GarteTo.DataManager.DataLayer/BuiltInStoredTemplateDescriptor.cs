/*
 * Describes a template that is embedded as a resource in this assembly and cannot be deleted.
 * GetTemplate reads the bytes named by ResourceName and loads them into a new Template. It
 * attaches a built-in image only when ImageResourceName is set. NeedLocalize is true for these
 * templates.
 */
using System.Reflection;

using GarteTo.Core.Utils;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.DataLayer
{
	public class BuiltInStoredTemplateDescriptor : StoredTemplateDescriptor
	{
		public BuiltInStoredTemplateDescriptor()
		{
			NeedLocalize = true;
		}

		public string ResourceName { get; set; }
		public string ImageResourceName { get; set; }

		public override Template GetTemplate()
		{
			var templateData = ResourceLoader.GetEmbeddedResourceBytes(GetType().GetTypeInfo().Assembly, ResourceName);

			var template = new Template();
			template.LoadFromBlob(templateData);
			// A null or empty image name leaves the template with no image, the same rule
			// GetImageHolder follows.
			template.ImageHolder = string.IsNullOrEmpty(ImageResourceName)
				? null
				: new BuiltInImageHolder { ResourceName = ImageResourceName };
			return template;
		}

		public override ImageHolder GetImageHolder()
		{
			if (!string.IsNullOrEmpty(ImageResourceName))
				return new BuiltInImageHolder { ResourceName = ImageResourceName };
			return null;
		}

		public override bool GetCanBeDeleted()
		{
			return false;
		}
	}
}
