using System;

namespace GarteTo.Core.Utils
{
	public static class WeakReferenceExtensions
	{
		/// <summary>
		/// Returns the target while it is alive, otherwise null.
		/// </summary>
		public static T GetTargetOrNull<T>(this WeakReference<T> reference) where T : class
		{
			T target;
			if(reference.TryGetTarget(out target))
				return target;
			return null;
		}
	}
}
