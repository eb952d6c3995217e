/*
 * Labels a delayed value as Picture, File, Signature or Unknown.
 */
namespace GarteTo.Core.Expressions
{
	public enum DelayedValueType
	{
		Unknown,
		Picture,
		File,
		Signature
	}
}
