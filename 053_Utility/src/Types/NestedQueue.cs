using System.Collections.Generic;
using System;
using System.Linq;
using JetBrains.Annotations;

namespace Utility.Types {
	/// <summary>
	/// Represents a first-in-first-out (FIFO) queue of FIFO queues, or a set of FIFO queues linked by a FIFO queue, with nested access.
	/// </summary>
	/// <typeparam name="TTag">The type of the tags associated with the sub-queues.</typeparam>
	/// <typeparam name="TItem">The type of the items enqueued in the sub-queues.</typeparam>
	public class NestedQueue<TTag, TItem> {
		readonly Queue<KeyValuePair<TTag, Queue<TItem>>> _queue;
		public event EventHandler<SubQueueBecameEmptyEventArgs<TTag>> SubQueueBecameEmpty;

		/// <summary>
		/// Initializes a new instance of the <see cref = "NestedQueue{TTag, TItem}" /> class.
		/// </summary>
		public NestedQueue() {
			_queue = new Queue<KeyValuePair<TTag, Queue<TItem>>>();
		}

		/// <summary>
		/// Gets a value indicating whether this instance is empty.
		/// </summary>
		/// <value><see langword = "true" /> if this instance is empty; otherwise, <see langword = "false" />.</value>
		public Boolean IsEmpty {
			get {
				// Every stored sub-queue holds at least one item, so an empty outer queue means no
				// items are left.
				return _queue.Any() == false;
			}
		}

		/// <summary>
		/// Returns the object at the beginning of the sub queue at the beginning of the queue of this
		/// <see cref = "NestedQueue{TTag, TItem}" />, without removing it.
		/// </summary>
		/// <returns>
		/// The object at the beginning of the sub queue at the beginning of the queue of this
		/// <see cref = "NestedQueue{TTag, TItem}" />.
		/// </returns>
		/// <exception cref = "InvalidOperationException">
		/// The queue at the beginning the queue of this <see cref = "NestedQueue{TTag, TItem}" /> is empty.
		/// </exception>
		[UsedImplicitly]
		public TItem Peek() {
			return _queue.Peek().Value.Peek();
		}

		/// <summary>
		/// Enqueues a single item into a new sub queue at the end of the queue of this <see cref = "NestedQueue{TTag, TItem}" />.
		/// </summary>
		/// <param name = "tag">The tag for the sub queue.</param>
		/// <param name = "item">The item to add to the the new sub queue.</param>
		public void EnqueueSingle(TTag tag , TItem item) {
			Queue<TItem> subQueue = new Queue<TItem>();
			// The sub-queue is linked before the item is added; this works because the pair holds
			// a reference to the same Queue instance.
			_queue.Enqueue(new KeyValuePair<TTag, Queue<TItem>>(tag , subQueue));
			subQueue.Enqueue(item);
		}

		/// <summary>
		/// Enqueues a single item into an existing sub queue at the end of the queue of this <see cref = "NestedQueue{TTag, TItem}" />.
		/// </summary>
		/// <param name = "tag">The tag for the sub queue.</param>
		/// <param name = "item">The item to add to the the new sub queue.</param>
		public void EnqueueSingleToExistingSubQueue(TTag tag , TItem item) {
			// SingleOrDefault throws InvalidOperationException when two sub-queues share the tag,
			// because tags are not kept unique by any enqueue method. A missing tag yields the
			// default pair, whose null Value is caught below. Key.Equals throws on a null tag key.
			KeyValuePair<TTag, Queue<TItem>> subQueueToEnqueueTo = _queue.SingleOrDefault(x => x.Key.Equals(tag));
			Queue<TItem> queue = subQueueToEnqueueTo.Value;
			if (queue == null) {
                // The exception text is the literal word "tag", not the tag's value.
                throw new KeyNotFoundException("tag");
            }
			queue.Enqueue(item);
		}

		/// <summary>
		/// Enqueues the sub queue at the end of the queue of this <see cref = "NestedQueue{TTag, TItem}" />.
		/// </summary>
		/// <param name = "tag">The tag for the sub queue.</param>
		/// <param name = "items">The items to enqueue in the new sub queue.</param>
		public void EnqueueSubQueue(TTag tag , List<TItem> items) {
			if (items == null) {
                throw new ArgumentNullException("items");
            }
			// Empty sub-queues are refused because Dequeue removes a sub-queue only after taking
			// its last item. An empty one at the head would make Peek and Dequeue throw even
			// though items exist further back.
			if (items.Any() == false) {
                throw new ArgumentException("The set of items to enqueue as a sub queue was empty.");
            }
			// The items are copied, so changing the list later does not affect the queued
			// sub-queue.
			Queue<TItem> subQueue = new Queue<TItem>(items);
			_queue.Enqueue(new KeyValuePair<TTag, Queue<TItem>>(tag , subQueue));
		}

		/// <summary>
		/// Removes and returns the object at the beginning of the sub queue at the beginning of the queue
		/// of this <see cref = "NestedQueue{TTag, TItem}" />.
		/// </summary>
		/// <returns>
		/// The object that is removed from the beginning of the sub queue at the beginning of the queue
		/// of this <see cref = "NestedQueue{TTag, TItem}" />.
		/// </returns>
		/// <exception cref = "InvalidOperationException">
		/// The queue at the beginning of the queue of this <see cref = "NestedQueue{TTag, TItem}" /> is empty.
		/// </exception>
		public TItem Dequeue() {
			// Peek throws InvalidOperationException when the outer queue is empty. The pair is not
			// dequeued until its sub-queue is drained.
			KeyValuePair<TTag, Queue<TItem>> subQueueTagAndItems = _queue.Peek();
			Queue<TItem> subQueue = subQueueTagAndItems.Value;
			TTag subQueueTag = subQueueTagAndItems.Key;
			TItem retrievedItem = subQueue.Dequeue();
			// Once the sub-queue is drained it is dropped before the event is raised. Handlers
			// therefore see the next sub-queue at the head and may enqueue safely.
			if (subQueue.Any() == false) {
                _queue.Dequeue();
                OnSubQueueBecameEmpty(subQueueTag);
			}
			return retrievedItem;
		}

		void OnSubQueueBecameEmpty(TTag subQueueTag) {
			// The null check and the call read the event field twice, so a handler removed on
			// another thread between them can cause a NullReferenceException.
			if (SubQueueBecameEmpty != null) {
                SubQueueBecameEmpty(this , new SubQueueBecameEmptyEventArgs<TTag>(subQueueTag));
            }
		}
	}
}
