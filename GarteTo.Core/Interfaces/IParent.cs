using System.Collections.Generic;

namespace GarteTo.Core.Interfaces
{
	/// <summary>
	/// Used for creating of inherarchical structures together with <see cref="IChild{T}"/>
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public interface IParent<T>
	{
		/// <summary>
		/// Children
		/// </summary>
		IList<T> Children { get; }
	}

    public static class IParentExtensions
    {
        /// <summary>
        /// Returns true if <see cref="IParent{T}.Children"/> is empty.
        /// </summary>
        public static bool IsLeaf<T>(this IParent<T> parent)
        {
            // Requires Children to be non-null; a null list throws here.
            return parent.Children.Count == 0;
        }
    }
}
