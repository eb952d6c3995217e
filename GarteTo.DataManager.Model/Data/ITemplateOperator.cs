/*
 * Extends ITemplateProvider with writes: replace the template, given the updated table names and a
 * form index, or update a register.
 */
namespace GarteTo.DataManager.Model.Data
{
	using System.Collections.Generic;
	using GarteTo.DataManager.Model.Template;

	public interface ITemplateOperator : ITemplateProvider
	{
		void UpdateTemplate(Template newTemplate, IEnumerable<string> updatedTables, int formIndex);

		void UpdateRegister(Register register);
	}
}
