using System;

namespace ActivitiesExecutor
{
	/// <summary>
	/// EventArguments for the <see cref="Executor.Done"/>.
	/// </summary>
	public class ExecutorDoneEventArgs : EventArgs
	{	
		/// <summary>
		/// Initializes a new instance of <see cref="ExecutorDoneEventArgs"/>
		/// </summary>
		/// <param name="reason">The last assigned value of <see cref="Executor.ExecutionDone"/> 
		/// when <see cref="Executor.Done"/> is called.</param>
		public ExecutorDoneEventArgs(ExecutionDone reason)
		{
			// The reason is copied at construction, so later changes to the executor's
			// ExecutionDone do not alter an event already raised.
			ExectionDoneReason = reason;
		}

		/// <summary>
		/// Gets the current <see cref="Executor.ExecutionDone"/>.
		/// </summary>
		public ExecutionDone ExectionDoneReason { get; private set; }
	}
}
