/*
 * Gives calculations their expression site, plus a fresh exception builder created on each access
 * to ExpressionExceptionBuilder.
 */
using GarteTo.Core.Expressions.Exceptions;
using GarteTo.Core.Localization;

namespace GarteTo.Core.Expressions
{
	
	public class ExpressionCalculationContext
	{
		/// <summary>
		/// Объект-источник имен в выражении.
		/// </summary>
		public virtual IExpressionSite ExpressionSite { get; set; }

		public ExpressionExceptionBuilder ExpressionExceptionBuilder
		{
			get { return new ExpressionExceptionBuilder(); }
		}
	}
}
