using System;
using System.Collections.Generic;

namespace FeatureGenerics.ViewModel
{
	/// <summary>
	/// Represents a list of <see cref="Parameter"/> objects
	/// </summary>
	/// <typeparam name="T">The type of parameter in the collection, which must inherit from <see cref="Parameter"/></typeparam>
	public class ParameterList<T> : List<T> where T : Parameter
	{
		private EventHandler _collectionChanged;

		/// <summary>
		/// Initializes a new, empty <see cref="ParameterList{T}"/>
		/// </summary>
		public ParameterList()
		{
		}

		/// <summary>
		/// Initializes a new <see cref="ParameterList{T}"/> containing the list of elements provided by <paramref name="list"/>
		/// </summary>
		/// <param name="list">The list of elements to include in the <see cref="ParameterList{T}"/></param>
		public ParameterList(IEnumerable<T> list)
		{
			foreach (var element in list)
			{
				Add(element);
			}
		}

		/// <summary>
		/// The element at an unsigned index.
		/// </summary>
		public T this[uint index]
		{
			get => this[(int)index];
			set => this[(int)index] = value;
		}

		/// <summary>
		/// An event handler that is called when the collection changes.
		/// </summary>
		public event EventHandler CollectionChanged
		{
			// Lock-free add: retry until no other thread replaced the delegate between the read
			// and the swap.
			add
			{
				EventHandler priorHandler;
				EventHandler newHandler;
				do
				{
					priorHandler = _collectionChanged;
					newHandler = (EventHandler)Delegate.Combine(priorHandler, value);
				} while (priorHandler !=
												System.Threading.Interlocked.CompareExchange(ref _collectionChanged, newHandler, priorHandler));
			}

			// Same compare-and-swap retry as add, so a concurrent add is never lost.
			remove
			{
				EventHandler priorHandler;
				EventHandler newHandler;
				do
				{
					priorHandler = _collectionChanged;
					newHandler = (EventHandler)Delegate.Remove(priorHandler, value);
				} while (priorHandler !=
												System.Threading.Interlocked.CompareExchange(ref _collectionChanged, newHandler, priorHandler));
			}
		}

		/// <summary>
		/// Overrides the default setter for the <see cref="List{T}"/> interface. This implementation provides
		/// event pump invoking for collection changes
		/// </summary>
		public new T this[int index]
		{
			get => base[index];
			set
			{
				// Detach from the outgoing item before replacing it so its later changes no longer
				// raise this list's event.
				base[index].ParameterChanged -= ChildParameterChanged;
				base[index] = value;
				base[index].ParameterChanged += ChildParameterChanged;
				OnCollectionChanged();
			}
		}

		/// <summary>
		/// Overrides the add functionality in the <see cref="List{T}"/> interface. This implementation provides
		/// event pump invoking for collection changes
		/// </summary>
		/// <param name="item">The item to add</param>
		public new void Add(T item)
		{
			// Subscribing makes any change inside the item count as a change to the list.
			item.ParameterChanged += ChildParameterChanged;
			base.Add(item);
			OnCollectionChanged();
		}

		/// <summary>
		/// Overrides the remove functionality in the <see cref="List{T}"/> interface. This implementation provides
		/// event pump invoking for collection changes
		/// </summary>
		/// <param name="item">The item to remove</param>
		public new void Remove(T item)
		{
			// Absent items are ignored and raise no event.
			if (!Contains(item))
			{
				return;
			}

			item.ParameterChanged -= ChildParameterChanged;
			base.Remove(item);
			OnCollectionChanged();
		}

		/// <summary>
		/// Overrides the Clear() functionality in the <see cref="List{T}"/> interface. This implentation provides
		/// event pump invoking for collection changed.
		/// </summary>
		public new void Clear()
		{
			// Cleared items are detached first, so later changes to them no longer raise this
			// list's event.
			foreach (var item in this)
			{
				item.ParameterChanged -= ChildParameterChanged;
			}

			base.Clear();
			OnCollectionChanged();
		}

		/// <summary>
		/// Event handler when a child <see cref="Parameter"/> changes.
		/// </summary>
		/// <param name="sender">The sender of the object</param>
		/// <param name="e">The argument for the event</param>
		private void ChildParameterChanged(object sender, EventArgs e)
		{
			OnCollectionChanged();
		}

		/// <summary>
		/// Called when collection changed. Calls <see cref="CollectionChanged"/>
		/// </summary>
		private void OnCollectionChanged()
		{
			// Copy to a local so a handler removed on another thread between the null check and
			// the call cannot cause a null call.
			var handler = _collectionChanged;
			if (handler == null)
			{
				return;
			}

			handler(this, new EventArgs());
		}
	}
}
