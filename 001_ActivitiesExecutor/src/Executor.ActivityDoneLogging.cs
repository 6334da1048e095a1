using ActivitiesInterface;

namespace ActivitiesExecutor
{
	public abstract partial class Executor
	{
		/// <summary>
		/// Logs the end of the current activity and records its result in the activity trace
		/// according to the <paramref name="purpose"/> it reported.
		/// </summary>
		/// <param name="purpose">The outcome the activity reported.</param>
		private void ActivityDonePurpose(IMessagePurpose purpose)
		{
			LoggingPurpose loggingPurpose;
			var level = LoggableEventArgs.Levels.Information;

			if (purpose is SuccessPurpose || purpose is BatchSuccessPurpose)
			{
				loggingPurpose = LoggingPurpose.ActivityEndedWithSuccess;
			}
			else if (purpose is FailurePurpose)
			{
				loggingPurpose = LoggingPurpose.ActivityEndedWithFailure;
				level = LoggableEventArgs.Levels.Error;
			}
			else if (purpose is CancelPurpose)
			{
				loggingPurpose = LoggingPurpose.ActivityEndedWithCancel;
			}
			else if (purpose is SkipPurpose)
			{
				loggingPurpose = LoggingPurpose.ActivityEndedWithSkip;
			}
			else if (purpose is RetryPurpose)
			{
				loggingPurpose = LoggingPurpose.ActivityEndedWithRetry;
			}
			else if (purpose is TerminatedPurpose)
			{
				loggingPurpose = LoggingPurpose.ActivityTerminated;
			}
			else
			{
				// An unknown purpose is reported by OnActivityDone.
				return;
			}

			var message = string.Format(Strings.LocalizedMessageM,
				CurrentActivity.Name, _currentActivityMetaData.ActivityId, purpose.GetType().Name);

			Log(loggingPurpose, message, level);
		}
	}
}
