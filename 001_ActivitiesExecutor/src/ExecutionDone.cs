namespace ActivitiesExecutor
{
	/// <summary>
	/// Why does the executor exit?
	/// </summary>
	public enum ExecutionDone
	{
		/// <summary>
		/// The execution has finished.
		/// </summary>
		Finished,

		/// <summary>
		/// <see cref="Executor.Shutdown"/> was called to explicitly exit the execution.
		/// </summary>
		Shutdown,

		/// <summary>
		/// <see cref="Executor.Restart"/> was called to explicitly exit the execution.
		/// </summary>
		Restart,

		/// <summary>
		/// An initialisation run ended.
		/// </summary>
		Initialize,

		/// <summary>
		/// The preparation of a single-shot run ended.
		/// </summary>
		PreSingleShot,

		/// <summary>
		/// A single-shot run ended.
		/// </summary>
		SingleShot,

		/// <summary>
		/// A daisy-chainless run ended.
		/// </summary>
		DaisyChainless,

		/// <summary>
		/// A full-assignment-lite run ended.
		/// </summary>
		FullAssignmentLite,
	}
}
