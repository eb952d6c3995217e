using System.Collections.Generic;
using System.Linq;

namespace GarteTo.Core.Caching
{
	public static class DictionaryExtensions
	{
		/// <summary>
		/// The keys are read into a list first, so they may be a lazy query over the same
		/// dictionary.
		/// </summary>
		public static void RemoveAll<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IEnumerable<TKey> keys)
		{
			foreach(var key in keys.ToList())
				dictionary.Remove(key);
		}
	}
}
