/*
 * Returns a Template through a single method.
 */
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.Model.Data
{
	public interface ITemplateProvider
	{
		Template.Template GetTemplate();
	}
}
