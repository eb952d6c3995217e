using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace GarteTo.Core.Collections
{
    /// <summary>
    /// A list that notifies about changes of its items and properties.
    /// </summary>
    /// <typeparam name="T">The type of items in the list.</typeparam>
    public interface IObservableList<T> : IList<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
    }

    /// <summary>
    /// A read-only collection that notifies about changes of its items and properties;
    /// covariant, so a collection of derived items may be seen as one of base items.
    /// </summary>
    /// <typeparam name="T">The type of items in the collection.</typeparam>
    public interface IReadOnlyObservableCollection<out T> : IReadOnlyList<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
    }
}
