/*
 * Undo and Redo operations with no arguments or results.
 */
namespace GarteTo.Core.UndoRedo
{
	public interface IUndoRedo
	{
		void Undo();
		void Redo();
	}
}
