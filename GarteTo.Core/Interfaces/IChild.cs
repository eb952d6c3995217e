namespace GarteTo.Core.Interfaces
{
	/// <summary>
	/// Used for creating of hierarchical structures together with <see cref="IParent{T}"/>.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public partial interface IChild<T>
	{
		/// <summary>
		/// Parent.
		/// </summary>
		T Parent { get; set; }
	}

    public static class IChildExtensions
    {
        /// <summary>
        /// Returns true if <see cref="IChild{T}.Parent"/> is null.
        /// </summary>
        public static bool IsRoot<T>(this IChild<T> child)
        {
            // Called as an extension on a null child, this throws NullReferenceException.
            return child.Parent == null;
        }
    }
}
