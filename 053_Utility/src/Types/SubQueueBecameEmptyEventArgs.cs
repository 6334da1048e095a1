using System;

namespace Utility.Types {
	/// <summary>
	/// Contains data for <see cref = "EventArgs" /> which represent the event of a sub queue in an implementation of
	/// <see cref = "NestedQueue{TTag, TItem}" /> becoming empty as a result of dequeuing.
	/// </summary>
	/// <typeparam name = "TTag">The type of the tag associated with each sub queue within a <see cref = "NestedQueue{TTag, TItem}" /> object.</typeparam>
	public class SubQueueBecameEmptyEventArgs<TTag> : System.EventArgs {
		/// <summary>
		/// Initializes a new instance of the <see cref = "SubQueueBecameEmptyEventArgs{TTag}" /> class.
		/// </summary>
		/// <param name = "subQueueTag">The tag for the sub queue that became empty.</param>
		public SubQueueBecameEmptyEventArgs(TTag subQueueTag) {
			// The tag is fixed at construction; the private setter keeps handlers from changing
			// it. This lets every handler of one event read the same tag that the emptied
			// sub-queue carried.
			SubQueueTag = subQueueTag;
		}

		/// <summary>
		/// Gets the tag associated with the sub queue that became empty.
		/// </summary>
		/// <value>The tag for the sub queue that became empty.</value>
		public TTag SubQueueTag {
			// The tag may be null or default when the sub-queue was enqueued with such a tag,
			// since enqueueing never checks tags.
			get;
			private set;
		}
	}
}
