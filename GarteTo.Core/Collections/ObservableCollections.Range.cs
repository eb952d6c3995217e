using System.Collections.Generic;
using System.Collections.Specialized;

namespace GarteTo.Core.Collections
{
    /// <summary>
    /// Observable collection with operations on ranges of items.
    /// </summary>
    /// <typeparam name="T">The type of items in the collection.</typeparam>
    public class ObservableRangeCollection<T> : ObservableCovariantCollection<T>
    {
        /// <summary>
        /// Inserts the items at index with a single Add notification.
        /// </summary>
        public void InsertRangeAt(int index, IEnumerable<T> collection)
        {
            InsertRange(index, collection);
        }

        /// <summary>
        /// Appends the items with a single Add notification.
        /// </summary>
        public void AddRange(IEnumerable<T> collection, NotifyCollectionChangedAction notificationMode)
        {
            InsertRange(Count, collection);
        }

        /// <summary>
        /// Replaces the items from index on, one Replace notification per item.
        /// </summary>
        public void ReplaceRange(int index, IEnumerable<T> collection)
        {
            foreach (T item in collection)
                this[index++] = item;
        }

        /// <summary>
        /// Moves count items starting at oldIndex so that they start at newIndex, one Move
        /// notification per item.
        /// </summary>
        public void MoveRange(int oldIndex, int newIndex, int count)
        {
            for (int i = 0; i < count; i++)
            {
                if (newIndex > oldIndex)
                    Move(oldIndex, newIndex + count - 1);
                else
                    Move(oldIndex + i, newIndex + i);
            }
        }
    }
}
