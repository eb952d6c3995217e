/*
 * Named list of CalculableExpression items with Collection<T> behavior unchanged.
 */
using System.Collections.ObjectModel;

namespace GarteTo.DataManager.Model.Template
{
	public class CalculableExpressionCollection : Collection<CalculableExpression>
	{
	}
}
