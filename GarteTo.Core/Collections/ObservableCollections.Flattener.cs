/*
 * Presents several lists as one observable list by keeping a list of parts and mirroring every
 * change into an inner ObservableRangeCollection that is exposed read-only. ContentManager owns
 * the parts: each Insert or RemoveAt works out the flattened start index as the summed item counts
 * of the parts before it, then passes an Add or Remove event to ContentCollectionChanged, which
 * applies it to Items. Changes inside a part arrive at Parts_CollectionChanged, are shifted by the
 * same kind of offset, and take the same path. When the outer source raises CollectionChanged,
 * Source_CollectionChanged turns its actions into ContentManager inserts and removals.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using GarteTo.Core.WeakEvents;

namespace GarteTo.Core.Collections
{
    /// <summary>
    /// Converts an IEnumerable&lt;IEnumerable&lt;T&gt;&gt; (list of lists)
    /// into an IObservableList&lt;T&gt; (single observable list).
    /// </summary>
    /// <remarks>
    /// The order of items in the resulting collection is determined by the order
    /// of the parts passed to the constructor. Once constructed, new parts may be added
    /// or removed if the source list implements INotifyCollectionChanged. New or removed parts are then reflected
    /// in the resulting collection.
    ///
    /// Changes to CollectionChanged events of individual parts are translated with respect
    /// for the flattened version.
    /// </remarks>
    /// <typeparam name="T">The type of items in the lists involved in this transformation.</typeparam>
    public class ObservableCollectionFlattener<T> :
        ReadOnlyObservableCollectionAdapter<T, ObservableRangeCollection<T>>, IObservableList<T>
    {
		/// <summary>
		/// The list of parts; every change to it is also written into Items, so the flattened list
		/// always follows the order of this list.
		/// </summary>
		private readonly ContentManager		_content;
		/// <summary>
		/// Holds the subscription to the outer source list; ContentManager keeps a separate manager
		/// for the parts.
		/// </summary>
		private readonly WeakEventManager	_weakEventManager;

		#region Constructor
        //------------------------------------------------------------------------

		public ObservableCollectionFlattener(
            IEnumerable<IEnumerable<T>> sourceList) : this()
        {
			// The chained this() call has already created _content and the inner collection, and
			// both are needed before the first part is added.
			if (sourceList == null)
				throw new ArgumentNullException("sourceList");

			//	Initial loading of all parts.
			foreach (var part in sourceList)
			{
				// A null part is rejected here, before any part after it is loaded; parts added
				// earlier stay in the collection.
				if (part == null)
					throw new ArgumentException(
						"None of the parts may be null!");

				// Each Add goes through ContentManager.Insert, so the items of this part are
				// appended to Items at once.
				_content.Add(part);
			}

			//	Subscribe to further changes of the list's composition.
			var notify = sourceList as INotifyCollectionChanged;
			// A source that is only IEnumerable is read once; later changes to it are not seen.
			if (notify != null)
				_weakEventManager.AddWeakHandler<INotifyCollectionChanged, NotifyCollectionChangedEventArgs>(
					notify, "CollectionChanged",
					Source_CollectionChanged);
		}

		/// <summary>
		/// Protected so that derived types can start empty and fill Content themselves.
		/// </summary>
		protected ObservableCollectionFlattener():
            base(new ObservableRangeCollection<T>())
		{
            _content = new ContentManager(this);
            _weakEventManager = new WeakEventManager();
		}

        //------------------------------------------------------------------------
        #endregion
        #region Implementation: Content, CollectionChanged
        //------------------------------------------------------------------------

        public IReadOnlyList<IEnumerable<T>> Content { get { return _content; } }

        #region Adaptation of Inner private collection

        /// <summary>
        /// Forwards to the base class event, so subscribers see the flattened Add, Remove, Replace,
        /// Move and Reset notifications.
        /// </summary>
        public new event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { base.CollectionChanged += value; }
            remove { base.CollectionChanged -= value; }
        }
        public new event PropertyChangedEventHandler PropertyChanged
        {
            add { base.PropertyChanged += value; }
            remove { base.PropertyChanged -= value; }
        }

        #endregion

        //------------------------------------------------------------------------
        #endregion
        #region Implementation: Flattening

        private void ContentCollectionChanged(
            NotifyCollectionChangedEventArgs e)
        {
			// Receives events whose indexes are already positions in the flattened list, from
			// ContentManager or from TranslateEventArgs.
			switch (e.Action)
			{
			case NotifyCollectionChangedAction.Add:
                var addingStart = e.NewStartingIndex;
				Items.InsertRangeAt(addingStart, e.NewItems.Cast<T>());
				break;
			case NotifyCollectionChangedAction.Remove:
                var removingStart = e.OldStartingIndex;
				// Each removal shifts the following items down, so removing at the same start
				// index OldItems.Count times removes the whole block.
				for (int i = 0; i < e.OldItems.Count; i++)
					Items.RemoveAt(removingStart);
				break;
			case NotifyCollectionChangedAction.Replace:
                var replacingStart = e.OldStartingIndex;
				Items.ReplaceRange(replacingStart, e.NewItems.Cast<T>());
				break;
			case NotifyCollectionChangedAction.Move:
				Items.MoveRange(
                    e.OldStartingIndex, e.NewStartingIndex, e.NewItems.Count);
				break;
            // A Reset is not shifted by TranslateEventArgs, so Items is rebuilt from all parts in
            // order instead of only the part that reset.
            case NotifyCollectionChangedAction.Reset:
                Items.Clear();
                Items.AddRange(_content.SelectMany(list => list), NotifyCollectionChangedAction.Add);
                break;
			default:
				throw new ArgumentOutOfRangeException("e");
			}
		}

		private void Source_CollectionChanged(
			object sender, NotifyCollectionChangedEventArgs e)
		{
			var newItems = e.NewItems == null ?
				Enumerable.Empty<IEnumerable<T>>() :
				e.NewItems.Cast<IEnumerable<T>>();
			var oldItems = e.OldItems == null ?
				Enumerable.Empty<IEnumerable<T>>() :
				e.OldItems.Cast<IEnumerable<T>>();
			var newIndex = e.NewStartingIndex;
			var oldIndex = e.OldStartingIndex;

			// Actions are applied to the parts in the order given, and later inserts rely on the
			// earlier removals having already shifted ContentManager.
			switch(e.Action)
			{
			case NotifyCollectionChangedAction.Add:
				foreach(var item in newItems)
				{
					// Consecutive new parts go to consecutive indexes; for example, two parts
					// added at 1 land at 1 and 2.
					_content.Insert(newIndex, item);
					newIndex++;
				}
				break;
			case NotifyCollectionChangedAction.Move:
				// Parts are removed by value, so the first equal part is taken out, and they are
				// then inserted again at NewStartingIndex.
				foreach (var item in oldItems)
				{
					_content.Remove(item);
				}
				foreach(var item in newItems)
				{
					_content.Insert(newIndex, item);
					newIndex++;
				}
				break;
			case NotifyCollectionChangedAction.Remove:
				foreach (var item in oldItems)
				{
					_content.Remove(item);
				}
				break;
			case NotifyCollectionChangedAction.Replace:
				foreach (var item in oldItems)
				{
					_content.Remove(item);
				}
				foreach (var item in newItems)
				{
					_content.Insert(newIndex, item);
					newIndex++;
				}
				break;
			case NotifyCollectionChangedAction.Reset:
				_content.Clear();

				// Content is reloaded from the sender itself; if the sender cannot be enumerated
				// as a list of lists, Content stays empty.
				var enumerable = sender as IEnumerable<IEnumerable<T>>;
				if (enumerable != null)
				foreach (var item in enumerable)
				{
					_content.Add(item);
				}
				break;
			}
		}

        //------------------------------------------------------------------------
        #endregion

		#region Inner class ContentManager
        //------------------------------------------------------------------------

		///	Manages the actual list of lists, notifies owner of changes.
		private class ContentManager : IList<IEnumerable<T>>, IReadOnlyList<IEnumerable<T>>
		{
			private readonly ObservableCollectionFlattener<T> _owner;
            /// <summary>
            /// Parts are held in source order; index i here matches index i of the source list as
            /// long as every change was forwarded.
            /// </summary>
            private readonly List<IEnumerable<T>> _parts = new List<IEnumerable<T>>();
			private readonly WeakEventManager _weakEventManager = new WeakEventManager();

			public ContentManager(ObservableCollectionFlattener<T> owner)
			{
				if (owner == null)
					throw new ArgumentNullException("owner");

				_owner = owner;
			}

			#region Implementation: IList
            //------------------------------------------------------------------------

			public IEnumerable<T> this[int index]
			{
				get { return _parts[index]; }
				set
				{
					// The setter raises two events on the flattened list, first a Remove and then
					// an Add, and never a Replace.
					RemoveAt(index);
					Insert(index, value);
				}
			}

			public int IndexOf(IEnumerable<T> item)
			{
				return _parts.IndexOf(item);
			}

			public void Insert(int index, IEnumerable<T> item)
			{
				if (item == null)
					throw new ArgumentNullException("item");
				if (index > _parts.Count)
					throw new ArgumentOutOfRangeException("index");

				// The part is stored before the offset is computed, and GetRange(0, index) then
				// covers only the parts before it.
				_parts.Insert(index, item);

				var notify = item as INotifyCollectionChanged;
				// The handler is attached even to an empty part, so items added to it later still
				// reach the flattened list.
				if (notify != null)
					_weakEventManager.AddWeakHandler<INotifyCollectionChanged, NotifyCollectionChangedEventArgs>(
						notify, "CollectionChanged",
						Parts_CollectionChanged);

				if (item.Count() == 0) return;

				// For example, with parts of 3 and 2 items, inserting at index 2 gives a flattened
				// start of 5.
				var newStartingIndex = _parts.GetRange(0, index).Select(p => p != null ? p.Count() : 0).Sum();
                var actionArgs = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add,
                    item.ToList(), newStartingIndex);
				_owner.ContentCollectionChanged(actionArgs);
			}

            public void RemoveAt(int index)
			{
				var item = _parts[index];

				if (item != null)
					_parts.RemoveAt(index);

				var notify = item as INotifyCollectionChanged;
				if (notify != null)
					_weakEventManager.RemoveWeakHandler<INotifyCollectionChanged, NotifyCollectionChangedEventArgs>(
						notify, "CollectionChanged",
						Parts_CollectionChanged);

				if (item.Count() == 0) return;

                // Computed after the removal; the parts before index are unchanged, so the offset
                // is the same as before the removal.
                var oldStartingIndex = _parts.GetRange(0, index).Select(p => p != null ? p.Count() : 0).Sum();
                _owner.ContentCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove,
                    item.ToList(), oldStartingIndex));

			}

            //------------------------------------------------------------------------
            #endregion
            #region Implementation: ICollection

            public int Count { get { return _parts.Count; } }
			public bool IsReadOnly { get { return false; } }

			public void Add(IEnumerable<T> item)
			{
				Insert(_parts.Count, item);
			}

			public void Clear()
			{
				// Removing from the front keeps every Remove event at offset 0 and raises one
				// event for each non-empty part.
				while (Count > 0)
					RemoveAt(0);
			}

			public bool Contains(IEnumerable<T> item)
			{
				if (item == null)
					throw new ArgumentNullException("item");

				return ! (IndexOf(item) == -1);
			}

			public void CopyTo(IEnumerable<T>[] array, int arrayIndex)
			{
                _parts.CopyTo(array, arrayIndex);
			}

			/// <summary>
			/// Finds the first equal part by IndexOf and removes it; returns false if no part
			/// matches.
			/// </summary>
			public bool Remove(IEnumerable<T> item)
			{
				if (item == null)
					throw new ArgumentNullException("item");

				int index = IndexOf(item);
				if (index == -1)
					return false;

				RemoveAt(index);
				return true;
			}

			public IEnumerator<IEnumerable<T>> GetEnumerator()
			{
				return _parts.GetEnumerator();
			}

			System.Collections.IEnumerator
				System.Collections.IEnumerable.GetEnumerator()
			{
				return _parts.GetEnumerator();
			}

            //------------------------------------------------------------------------
            #endregion
            #region Implementation: Part translation

			private static NotifyCollectionChangedEventArgs TranslateEventArgs(
				NotifyCollectionChangedEventArgs e, int offset)
			{
				if (e == null)
					throw new ArgumentNullException("e");

				if (offset == 0)
					return e;

				switch (e.Action)
				{
				case NotifyCollectionChangedAction.Add:
					return new NotifyCollectionChangedEventArgs(
						e.Action, e.NewItems, e.NewStartingIndex + offset);
                // Reset has no indexes to shift; ContentCollectionChanged rebuilds Items from all
                // parts for it.
                case NotifyCollectionChangedAction.Reset:
                    return e;
				case NotifyCollectionChangedAction.Remove:
					return new NotifyCollectionChangedEventArgs(
						e.Action, e.OldItems, e.OldStartingIndex + offset);
				case NotifyCollectionChangedAction.Move:
					return new NotifyCollectionChangedEventArgs(
						e.Action, e.NewItems, e.NewStartingIndex + offset, 
                        e.OldStartingIndex + offset);
                case NotifyCollectionChangedAction.Replace:
                    return new NotifyCollectionChangedEventArgs(
                        e.Action, e.NewItems, e.OldItems, 
                        e.OldStartingIndex + offset);
				default:
					throw new ArgumentOutOfRangeException("e");
				}
			}

			private void Parts_CollectionChanged(
				object sender, NotifyCollectionChangedEventArgs e)
			{
				// The offset is the number of items in the parts before the sender; for example,
				// with parts of 3, 2 and 4 items, an Add at 0 in the third part becomes an Add at
				// 5.
				var offset =
					(from part in _parts.TakeWhile(part => ! Object.Equals(part, sender))
                     select part != null ? part.Count() : 0)
                     .Sum();

				_owner.ContentCollectionChanged(
					TranslateEventArgs(e, offset));
			}

            //------------------------------------------------------------------------
            #endregion

		}

        //------------------------------------------------------------------------
        #endregion
    }
}
