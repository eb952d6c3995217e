/*
 * Returns a tuple of column, expression, nested-services and naming providers for a nested
 * instance given by its lowercase name.
 */
using GarteTo.Core.Interfaces;

namespace GarteTo.DataManager.Model.Template
{
	public interface INestedServicesProvider
	{
		(IColumnsServiceProvider, ICalculableExpressionsProvider, INestedServicesProvider, IUniquelyNamed) GetNestedServices(string nestedInstanceLowcaseName);
	}
}
