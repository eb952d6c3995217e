/*
 * Base for binary operator nodes: it only stores the two operand subtrees, and each subclass
 * decides how Arg1 and Arg2 are evaluated and combined.
 */
namespace GarteTo.Core.Expressions.ExpressionTree
{
	/// <summary>
	/// Бинарный оператор
	/// </summary>
	public abstract class OperatorExp : AtomExp
	{
	    private AtomExp arg1;

	    private AtomExp arg2;

		public OperatorExp(AtomExp arg1, AtomExp arg2)
		{
			this.arg1 = arg1;
            this.arg2 = arg2;
		}

        public AtomExp Arg1
        {
            get { return arg1; }
        }

        public AtomExp Arg2
        {
            get { return arg2; }
        }
	}
}
