/*
 * Holds weak references, so listed items can still be garbage-collected. GetLiveItems returns the
 * surviving targets and compacts away dead references in the same pass.
 */
using System;
using System.Collections.Generic;

namespace GarteTo.Core.Collections
{
	public sealed class WeakCollection<T> where T: class
	{
		readonly List<WeakReference<T>> _list = new List<WeakReference<T>>();

		public List<T> GetLiveItems()
		{
			var result = new List<T>(_list.Count);
			var i = 0;
			
			for (int j = 0; j != _list.Count; j++)
			{
				if (_list[j].TryGetTarget(out var target))
				{
					result.Add(target);
					// Shifts live references down over dead ones: [A, dead, B] leaves [A, B], and
					// the tail is trimmed.
					if(j!=i)
						_list[i] = _list[j];
					i++;
				}
			}
			_list.RemoveRange(i, _list.Count - i);
			return result;
		}

		public void Add(T item)
		{
			_list.Add(new WeakReference<T>(item));
		}

		public bool Remove(T item)
		{
			for (int i = 0; i != _list.Count; i++)
			{
				if(_list[i].TryGetTarget(out var obj) && obj==item)
				{
					_list.RemoveAt(i);
					return true;
				}
			}
			return false;
		}
	}
}
