/*
 * Base for one-operand operator nodes; it only stores the operand, and subclasses define
 * evaluation and prediction.
 */
namespace GarteTo.Core.Expressions.ExpressionTree
{
	public abstract class UnaryOperatorExp : AtomExp
	{
	    private AtomExp arg;

		public UnaryOperatorExp(AtomExp arg)
		{
			this.arg = arg;
		}

        public AtomExp Arg
        {
            get { return arg; }
        }

	}
}
