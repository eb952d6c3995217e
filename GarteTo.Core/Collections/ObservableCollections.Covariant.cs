using System.Collections.Generic;
using System.Linq;

namespace GarteTo.Core.Collections
{
    /// <summary>
    /// Provides an implementation of ObservableCollection class
    /// that supports inserting a range of items at once.
    /// </summary>
    /// <typeparam name="T">The type of items in the collection.</typeparam>
    public class ObservableCovariantCollection<T> : System.Collections.ObjectModel.ObservableCollection<T>,
        IObservableList<T>, IReadOnlyObservableCollection<T>
    {

        #region Constants

        /// <summary>
        /// Indexer property name, used in OnPropertyChanged event raising.
        /// </summary>
        protected const string IndexerName = "Item[]";

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs new empty instance of covariant observable collection.
        /// </summary>
        public ObservableCovariantCollection()
            : base()
        { }

        /// <summary>
        /// Constructs new instance of covariant observable collection based 
        /// on an existing collection.
        /// </summary>
        /// <param name="collection">The source collection to use the data from.</param>
        public ObservableCovariantCollection(IEnumerable<T> collection)
            : base(collection)
        { }

        #endregion

        #region Public/protected methods

        /// <summary>
        /// Inserts range of items and notifies a collection change.
        /// </summary>
        /// <param name="index">Zero-based index of the insertion place.</param>
        /// <param name="collection">The collection with items to insert.</param>
        protected virtual void InsertRange(int index, IEnumerable<T> collection)
        {
            if (collection == null)
                throw new System.ArgumentNullException("collection");

            // Count itself is a valid index and appends.
            if (index < 0 || index > this.Count)
                throw new System.IndexOutOfRangeException("index");

            // An empty range changes nothing, so no notification is raised.
            if (!collection.Any())
                return;

            // Throws if called from inside a CollectionChanged handler while more than one handler
            // is attached.
            CheckReentrancy();
            // Writing to Items directly skips the per-item notifications; a single Add event for
            // the whole range is raised below. A List gets one bulk insert, any other list gets
            // one insert per item.
            if (this.Items is List<T>)
            {
                (this.Items as List<T>).InsertRange(index, collection);
            }
            else
            {
                int innerIndex = index;
                foreach (T elem in collection)
                {
                    Items.Insert(innerIndex, elem);
                    innerIndex++;
                }
            }

            // Same notifications the base raises for a single insert, but once for all items. The
            // collection is enumerated again here, so it must yield the same items every time.
            OnPropertyChanged("Count");
            OnPropertyChanged(IndexerName);
            var e = new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Add, collection.ToList(), index);
            OnCollectionChanged(e);
        }

        #endregion

        #region Private/internal methods

        /// <summary>
        /// Same as BaseType.OnPropertyChanged, but takes the property name.
        /// </summary>
        /// <param name="propertyName" />
        protected void OnPropertyChanged(
            string propertyName)
        {
            this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
