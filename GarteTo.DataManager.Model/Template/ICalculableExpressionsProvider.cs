/*
 * Exposes a calculable expression collection that may be null, as its CanBeNull annotation states.
 */
using JetBrains.Annotations;

namespace GarteTo.DataManager.Model.Template
{
	public interface ICalculableExpressionsProvider
	{
		[CanBeNull]
		CalculableExpressionCollection CalculableExpressions { get; }
	}
}
