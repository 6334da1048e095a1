namespace ActivitiesExecutor
{
	/// <summary>
	/// The outcome of an activity that selects the next activity of a <see cref="Transition"/>.
	/// The short names are the same transitions as the On* names.
	/// </summary>
	public enum TransitionType
	{
		OnSuccess,
		OnBatchSuccess,
		OnFailure,
		OnCancel,
		OnSkip,
		OnRetry,

		Success = OnSuccess,
		BatchSuccess = OnBatchSuccess,
		Failure = OnFailure,
		Cancel = OnCancel,
		Skip = OnSkip,
		Retry = OnRetry,
	}
}
