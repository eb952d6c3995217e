/*
 * Value of T that may load asynchronously, reporting IsBusy and property changes.
 */
using System.ComponentModel;

namespace GarteTo.Core.Tasks
{
	public interface IAsyncValueSource<T> : INotifyPropertyChanged
	{
		bool IsBusy { get; }
		T Value { get; }
	}
}
