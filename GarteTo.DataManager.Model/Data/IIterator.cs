/*
 * Read returns a bool and Current exposes the item; the iterator is disposable and should be
 * disposed after use.
 */
using System;

namespace GarteTo.DataManager.Model.Data
{
	public interface IIterator<T> : IDisposable
	{
		T Current { get; }

		bool Read();
	}
}
