/*
 * Wraps a list that both changes and reports its changes, and hands out a view that can only read
 * it. Reads go straight to the inner list, and writes made through IList<T> throw. The two events
 * the inner list raises are raised again by the adapter, so bindings see the adapter as the
 * sender.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace GarteTo.Core.Collections
{
    /// <summary>
    /// Exposes an inner observable list read-only: every change is made through
    /// <see cref="Items"/> by the derived class, and the inner list's events are raised
    /// again with this adapter as sender.
    /// </summary>
    /// <typeparam name="T">The type of items in the collection.</typeparam>
    /// <typeparam name="TCollection">The type of the inner list.</typeparam>
    public class ReadOnlyObservableCollectionAdapter<T, TCollection> : IReadOnlyObservableCollection<T>, IList<T>
        where TCollection : IList<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        /// <summary>
        /// Kept for the adapter's whole lifetime; the constructor subscribes to its events once and
        /// never unsubscribes.
        /// </summary>
        private readonly TCollection _items;

        public ReadOnlyObservableCollectionAdapter(TCollection items)
        {
            _items = items;
            // The lambdas read this adapter's events, so they capture this, and the inner list
            // then holds a reference to the adapter for as long as the list lives.
            _items.CollectionChanged += (sender, e) =>
            {
                // Reading the event field once into a local means a handler removed between the
                // null check and the call cannot cause a NullReferenceException.
                var handler = CollectionChanged;
                if (handler != null)
                    handler(this, e);
            };
            _items.PropertyChanged += (sender, e) =>
            {
                var handler = PropertyChanged;
                if (handler != null)
                    handler(this, e);
            };
        }

        /// <summary>
        /// The only way to change the contents. Changes made here come back to listeners through
        /// the forwarding set up in the constructor.
        /// </summary>
        protected TCollection Items { get { return _items; } }

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        public T this[int index] { get { return _items[index]; } }

        public int Count { get { return _items.Count; } }

        /// <summary>
        /// Always true, which matches the mutators below that all throw NotSupportedException.
        /// </summary>
        public bool IsReadOnly { get { return true; } }

        public bool Contains(T item)
        {
            return _items.Contains(item);
        }

        public int IndexOf(T item)
        {
            return _items.IndexOf(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            _items.CopyTo(array, arrayIndex);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        #region Read-only: the mutators throw

        /// <summary>
        /// Reached only through an IList&lt;T&gt; reference. The getter matches the public indexer
        /// and the setter refuses every write.
        /// </summary>
        T IList<T>.this[int index]
        {
            get { return _items[index]; }
            set { throw new NotSupportedException(); }
        }

        void IList<T>.Insert(int index, T item)
        {
            throw new NotSupportedException();
        }

        void IList<T>.RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        void ICollection<T>.Add(T item)
        {
            throw new NotSupportedException();
        }

        void ICollection<T>.Clear()
        {
            throw new NotSupportedException();
        }

        bool ICollection<T>.Remove(T item)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
