using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace Utility.Types
{
    /// <summary>
    /// The observable list class notifies subscribers to be notified when a change
    /// to the list is made.
    /// </summary>
    public class ObservableList<T> : IList<T>
    {
        /// <summary>
        /// Mutations are not locked; only subscription is thread-safe.
        /// </summary>
        private readonly List<T> _list;
        private EventHandler _listChanged;

        /// <summary>
        /// Constructs a new instance of this class.
        /// </summary>
        public ObservableList()
        {
            _list = new List<T>();
        }

        /// <summary>
        /// Constructs a new instance of this class.
        /// </summary>
        public ObservableList(IEnumerable<T> collection)
        {
            _list = new List<T>(collection);
        }

        /// <summary>
        /// Event raised when the list receives a change.
        /// </summary>
        public event EventHandler ListChanged
        {
            add
            {
                // The loop retries until no other thread replaced the delegate between the read
                // and the swap, so concurrent subscribers are never lost.
                var backup = _listChanged;
                var replacement = backup;
                while (true)
                {
                    // CompareExchange stores the combined delegate only if the field still holds
                    // backup, and returns what it held.
                    replacement = Interlocked.CompareExchange(ref _listChanged, 
                        (EventHandler)Delegate.Combine(backup, value), backup);
                    if (replacement == backup)
                        break;
                    // Another thread won the race; combine again against its result.
                    backup = replacement;
                }
            }
            remove
            {
                // Same lock-free retry as add, so an unsubscribe is not undone by a concurrent
                // subscribe.
                var backup = _listChanged;
                var replacement = backup;
                while (true)
                {
                    replacement = Interlocked.CompareExchange(ref _listChanged,
                        (EventHandler)Delegate.Remove(backup, value), backup);
                    if (replacement == backup)
                        break;
                    backup = replacement;
                }
            }
        }

        /// <summary>
        /// Provides the number of elements in the list.
        /// </summary>
        public int Count
        {
            get { return _list.Count; }
        }

        /// <summary>
        /// Indicates whether the list is read-only or not.
        /// </summary>
        public bool IsReadOnly { get { return ((IList<T>)_list).IsReadOnly; } }

        /// <summary>
        /// Gets or sets the object stored at the given index.
        /// </summary>
        public T this[int index]
        {
            get { return _list[index]; }
            set
            {
                // Setting an equal value still raises the event.
                _list[index] = value;
                OnListChanged();
            }
        }

        /// <summary>
        /// Returns an enumerator for this list.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator for this list.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Adds an object to the list.
        /// </summary>
        public void Add(T item)
        {
            _list.Add(item);
            OnListChanged();
        }

        /// <summary>
        /// Removes all items from the list.
        /// </summary>
        public void Clear()
        {
            // Clear notifies even when the list was already empty.
            _list.Clear();
            OnListChanged();
        }

        /// <summary>
        /// Determines whether an object is in the list.
        /// </summary>
        public bool Contains(T item)
        {
            return _list.Contains(item);
        }

        /// <summary>
        /// Copies the list entries to the given array.
        /// </summary>
        public void CopyTo(T[] array, int arrayIndex)
        {
            _list.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Removes an object from the list.
        /// </summary>
        public bool Remove(T item)
        {
            var removed = _list.Remove(item);
            // Only a real removal notifies; removing an absent item raises nothing.
            if (removed)
                OnListChanged();
            return removed;
        }

        /// <summary>
        /// Determines the index of the given item.
        /// </summary>
        public int IndexOf(T item)
        {
            return _list.IndexOf(item);
        }

        /// <summary>
        /// Inserts a value at the given index.
        /// </summary>
        public void Insert(int index, T item)
        {
            _list.Insert(index, item);
            OnListChanged();
        }

        /// <summary>
        /// Removes the item at the given index from the list.
        /// </summary>
        public void RemoveAt(int index)
        {
            _list.RemoveAt(index);
            OnListChanged();
        }

        /// <summary>
        /// Raised after every successful change, on the thread that made it; handlers run
        /// synchronously before the mutating call returns.
        /// </summary>
        private void OnListChanged()
        {
            // Copying the field first keeps a concurrent unsubscribe from nulling it between the
            // check and the call.
            var listChanged = _listChanged;
            if (listChanged == null)
                return;
            listChanged(this, new System.EventArgs());
        }
    }
}
