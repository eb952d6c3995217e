using System;
using System.Collections.Generic;

namespace GarteTo.Core.Collections
{
    /// <summary>
    /// Contains extension methods that may be used to initialize 
    /// individual type instances of ObservableCompositeCollection&lt;&gt;
    /// </summary>
    public static class ObservableCompositeCollection
    {
        /// <summary>
        /// Creates new instance of single item composite collection.
        /// </summary>
        public static ObservableCompositeCollection<T> FromSingleItem<T>(T singleItem)
        {
            // A null item is refused before the collection is built.
            if (singleItem == null)
                throw new ArgumentNullException("singleItem");
            // The result has exactly one part, which holds exactly one item.
            return new ObservableCompositeCollection<T>(new IList<T>[] { new[] { singleItem } });
        }

    }

    /// <summary>
    /// One observable list made of the items of several lists, in the order of the lists.
    /// </summary>
    /// <typeparam name="T">The type of items in the lists.</typeparam>
    public class ObservableCompositeCollection<T> : ObservableCollectionFlattener<T>
    {
        public ObservableCompositeCollection(IList<T>[] parts)
            : base(parts)
        { }
    }
}
