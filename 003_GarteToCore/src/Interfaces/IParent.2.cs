using GarteTo.Core.Collections;

namespace GarteTo.Core.Interfaces
{
	/// <summary>
	/// Children are exposed as a read-only collection whose changes can be observed.
	/// </summary>
	public interface IParent<T>
	{
		IReadOnlyObservableCollection<T> Children { get; }
	}
}
