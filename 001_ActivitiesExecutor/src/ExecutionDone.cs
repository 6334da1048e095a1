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
	}
}
