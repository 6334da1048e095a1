using System;
using System.Globalization;
using System.Threading;
using ActivitiesInterface;

namespace ActivitiesExecutor
{
	/// <summary>
	/// Executes a state machine of activities.  Each activity runs on its own thread,
	/// and the result it reports selects the transition to the next activity.
	/// </summary>
	public abstract partial class Executor
	{
		#region Types

		/// <summary>
		/// All the reasons why the activity is being logged.
		/// </summary>
		private enum LoggingPurpose
		{
			ActivityStarted,
			ActivityEndedWithSuccess,
			ActivityEndedWithFailure,
			ActivityEndedWithSkip,
			ActivityEndedWithRetry,
			ActivityEndedWithCancel,
			ActivityTerminated
		}
		#endregion

		#region Fields

		/// <summary>
		/// The state machine being executed.
		/// </summary>
		private readonly StateMachine _stateMachine;

		/// <summary>
		/// A helper class that builds the <see cref="ActivityTrace"/> property.
		/// </summary>
		private readonly ActivityTrace _activityTraceBuilder;

		/// <summary>
		/// <c>true</c> if and only if any call to <see cref="IActivity.Terminate"/> came
		/// outside the usual flow of this execution--i.e called externally--
		/// before the final activity has a chance to evaluate, otherwise
		/// <c>false</c>.
		/// </summary>
		private bool _terminating;

		/// <summary>
		/// The <see cref="ActivityMetaData"/> of the <see cref="CurrentActivity"/>.
		/// </summary>
		private ActivityMetaData _currentActivityMetaData;
		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of <see cref="Executor"/>.
		/// </summary>
		/// <param name="machineToExecute">The state machine to execute.</param>
		/// <exception cref="System.ArgumentException">Thrown when the <paramref name="machineToExecute"/>
		/// has <c>null</c> for the <see cref="StateMachine.StartActivity"/>.</exception>
		protected Executor(StateMachine machineToExecute)
		{
			// A null start activity is rejected here because StartExecution would otherwise
			// dereference a null current activity on the first Start call.
			if (machineToExecute.StartActivity == null)
			{
				throw new System.ArgumentException(Strings.LocalizedMessageR);
			}

			_stateMachine = machineToExecute;
			_terminating = false;
			// The current activity begins at the start activity; Start resets it again so a
			// second Start after completion begins from the start activity.
			_currentActivityMetaData = _stateMachine.StartActivity;
			_activityTraceBuilder = new ActivityTrace();
		}
		#endregion

		#region Events

		/// <summary>
		/// A event that fires when the execution is stopping.
		/// </summary>
		public event EventHandler<ExecutorDoneEventArgs> Done;

		/// <summary>
		/// Fires when logging occurs.
		/// </summary>
		public event EventHandler<LoggableEventArgs> LoggableEvent;
		#endregion

		#region Properties

		/// <summary>
		/// Returns a string that is the trace of the evaluated activities separated
		/// by <see cref="Environment.NewLine"/>.
		/// 
		/// This allows final analysis on which activities were evalutated during the execution.
		/// </summary>
		public string ActivityTrace => string.Join(
			Environment.NewLine, this._activityTraceBuilder.Trace.ToArray());

		/// <summary>
		/// Gets or sets why the executor exited.
		/// 
		/// Subclasses of <see cref="Executor"/> are expected to set this
		/// property in <see cref="SetExecutionDoneReason"/>.
		/// </summary>
		protected ExecutionDone ExecutionDone { get; set; }

		/// <summary>
		/// Gets the current activity.
		/// </summary>
		protected IActivity CurrentActivity
		{
			get
			{
				var activityMetaData = _currentActivityMetaData;

				if (activityMetaData == null)
				{
					return null;
				}

				return activityMetaData.Activity;
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Sets <see cref="ExecutionDone"/> which is the reason why the execution stopped.
		/// </summary>
		protected abstract void SetExecutionDoneReason();

		/// <summary>
		/// Start the execution of the state machine.
		/// </summary>
		public void Start()
		{
			// The trace, the current activity, _terminating and ExecutionDone are reset so
			// nothing a previous run left carries over.
			_activityTraceBuilder.Reset();
			_currentActivityMetaData = _stateMachine.StartActivity;
			_terminating = false;
			ExecutionDone = default(ExecutionDone);

			StartExecution();
		}

		/// <summary>
		/// Terminate the execution of the state machine for a shutdown.
		/// </summary>
		public void Shutdown()
		{
			ExecutionDone = ExecutionDone.Shutdown;
			TerminateExecution();
		}

		/// <summary>
		/// Terminate the execution of the state machine for a restart.
		/// </summary>
		public void Restart()
		{
			ExecutionDone = ExecutionDone.Restart;
			TerminateExecution();
		}

		/// <summary>
		/// Fires a <see cref="LoggableEvent"/> if there are subscribers
		/// to the event.
		/// </summary>
		/// <param name="message">The message to log as a formatted string.</param>
		/// <param name="level">The level of severity for <paramref name="message"/>.</param>
		protected void InvokeLoggableEvent(
			string message, LoggableEventArgs.Levels level)
		{
			if (LoggableEvent != null)
			{
				var loggableEventArgs = new LoggableEventArgs(message, DateTime.Now, level);

				LoggableEvent(this, loggableEventArgs);
			}
		}

		/// <summary>
		/// Starts the current activity on its own thread.
		/// </summary>
		private void StartExecution()
		{
			var activity = CurrentActivity;
			// Listeners are attached before the thread starts so a Done raised quickly by the
			// activity is not missed.
			RegisterListeners(activity);

			const LoggingPurpose loggingPurpose = LoggingPurpose.ActivityStarted;
			var message = string.Format(Strings.LocalizedMessageQ,
				CurrentActivity.Name, _currentActivityMetaData.ActivityId);
			const LoggableEventArgs.Levels level = LoggableEventArgs.Levels.Information;

			Log(loggingPurpose, message, level);

			// The lambda reads CurrentActivity when the thread runs, not when it is created, so it
			// depends on the current activity not changing before Run begins.
			var thread = new Thread(
				new ThreadStart(() => CurrentActivity.Run()))
			{
				// Without a culture on the state machine, both cultures fall back to the invariant
				// culture so formatting does not depend on the host machine.
				Name = CurrentActivity.Name,
				CurrentCulture = _stateMachine.CurrentCultureInfo ?? CultureInfo.InvariantCulture,
				CurrentUICulture = _stateMachine.CurrentCultureInfo ?? CultureInfo.InvariantCulture,
			};

			// Set the apartment state before calling Start to make sure
			// the value is respected.
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
		}

		/// <summary>
		/// Executes shutting down the state machine.
		/// </summary>
		private void TerminateExecution()
		{
			var activity = CurrentActivity;

			if (activity != null)
			{
				// The flag is set before Terminate so that the Done raised by the terminated
				// activity already sees it and routes to CompleteExecution instead of a normal
				// transition.
				_terminating = true;
				CurrentActivity.Terminate();
			}
		}

		/// <summary>
		/// Handles the related events from an execution activity.
		/// </summary>
		/// <param name="activityState">The arguments to the event.</param>
		private void OnActivityDone(
			object sender,
			StateEventArgs activityState)
		{
			var activity = CurrentActivity;
			// The handlers are removed first so a reused activity instance, for example on a Retry
			// loop back to itself, is not subscribed twice.
			UnregisterActivity(activity);

			ActivityDonePurpose(activityState.Purpose);

			// The final activity ends the run whatever its result; only a reason not already set
			// by Shutdown or Restart is left to the subclass.
			if (_currentActivityMetaData.IsFinalActivity)
			{
				switch (ExecutionDone)
				{
					case ExecutionDone.Restart:
						break;
					case ExecutionDone.Shutdown:
						break;
					default:
						SetExecutionDoneReason();
						break;
				}
				ExecutionCompleted();
			}
			else
			{
				// After an external Terminate the outcome is ignored and no transition is taken;
				// the shutdown activity runs if present.
				if (_terminating)
				{
					// When the shutdown activity is not marked final, its own Done lands here
					// again with _terminating still true and ends the run.
					if (_currentActivityMetaData.ActivityId == _stateMachine.ShutdownActivity?.ActivityId)
					{
						ExecutionCompleted();
					}
					else
					{
						CompleteExecution();
					}
					return;
				}

				// The checks are type tests in this order, so a purpose deriving from more than
				// one of these classes takes the first matching transition.
				if (activityState.Purpose as SuccessPurpose != null)
				{
					ExecuteNextAction(TransitionType.Success);
				}
				else if (activityState.Purpose as BatchSuccessPurpose != null)
				{
					ExecuteNextAction(TransitionType.BatchSuccess);
				}
				else if (activityState.Purpose as FailurePurpose != null)
				{
					ExecuteNextAction(TransitionType.Failure);
				}
				else if (activityState.Purpose as CancelPurpose != null)
				{
					ExecuteNextAction(TransitionType.Cancel);
				}
				else if (activityState.Purpose as SkipPurpose != null)
				{
					ExecuteNextAction(TransitionType.Skip);
				}
				else if (activityState.Purpose as RetryPurpose != null)
				{
					ExecuteNextAction(TransitionType.Retry);
				}
				else
				{
					// An unknown purpose type stops the run with an exception on the activity's
					// thread, and Done is never raised.
					throw new InvalidOperationException(
						string.Format(Strings.LocalizedMessageY,
						activityState.Purpose));
				}
			}
		}

		/// <summary>
		/// Looks up the next activity for the transition <paramref name="type"/>
		/// and starts it.  This is where the state machine executor does its work
		/// to determine the next activity.
		/// </summary>
		/// <param name="type">The transition taken from the current activity.</param>
		/// <exception cref="InvalidOperationException">Thrown when no transition
		/// of <paramref name="type"/> is defined for the current activity.</exception>
		private void ExecuteNextAction(TransitionType type)
		{
			// The activity is captured before the lookup replaces the metadata, so the error
			// message names the activity that had no transition.
			var activity = CurrentActivity;

			try
			{
				_currentActivityMetaData = _stateMachine.GetNextActivity(_currentActivityMetaData.ActivityId, type);
			}
			catch (ArgumentException)
			{
				// The lookup signals an undefined transition with ArgumentException; it is
				// rethrown as InvalidOperationException naming the transition type and activity.
				throw new InvalidOperationException(
					string.Format(Strings.TransitionNotDefined,
					type, activity.Name));
			}

			StartExecution();
		}

		/// <summary>
		/// Starts the shutdown activity of the state machine if there is one,
		/// otherwise completes the execution.
		/// </summary>
		private void CompleteExecution()
		{
			var shutdownActivity = _stateMachine.ShutdownActivity;

			if (shutdownActivity != null)
			{
				// The shutdown activity becomes current and runs like any other; the run ends when
				// it is done, whether or not it is marked final.
				_currentActivityMetaData = _stateMachine.ShutdownActivity;
				StartExecution();
			}
			else
			{
				ExecutionCompleted();
			}
		}

		private void OnActivityEvent(object sender, LoggableEventArgs e)
		{
			OnLoggableEvent(e);
		}

		/// <summary>
		/// Provides the ability to fire <see cref="LoggableEvent"/>.
		/// </summary>
		/// <param name="e">The event argument.</param>
		private void OnLoggableEvent(LoggableEventArgs e)
		{
			// Copying the delegate first avoids a race where the last subscriber is removed
			// between the null check and the call.
			var handler = LoggableEvent;

			if (handler == null)
			{
				return;
			}

			handler(this, e);
		}

		/// <summary>
		/// Causes the <see cref="Executor"/> to unsubscribe to any event
		/// the <paramref name="activity"/> might provide.
		/// </summary>
		/// <param name="activity">The activity to unsubscribe to <see cref="IActivity.Done"/>.</param>
		private void UnregisterActivity(IActivity activity)
		{
			// Both events are detached together so no log events from this activity reach the
			// executor after it has finished.
			activity.Done -= OnActivityDone;
			activity.LoggableEvent -= OnActivityEvent;
		}

		/// <summary>
		/// Causes the <see cref="Executor"/> to subscribe to any event
		/// the <paramref name="activity"/> might provide.
		/// </summary>
		/// <param name="activity">The activity to subscribe to <see cref="IActivity.Done"/>.</param>
		private void RegisterListeners(IActivity activity)
		{
			activity.Done += OnActivityDone;
			activity.LoggableEvent += OnActivityEvent;
		}

		/// <summary>
		/// Causes final cleanup and fires the <see cref="Done"/> event.
		/// </summary>
		private void ExecutionCompleted()
		{
			// Clearing the metadata makes CurrentActivity null, so a later Shutdown or Restart
			// does nothing instead of terminating a finished activity.
			_currentActivityMetaData = null;
			BroadcastDone();
		}

		/// <summary>
		/// Fires the <see cref="Done"/> event.
		/// </summary>
		private void BroadcastDone()
		{
			var handler = Done;

			if (handler == null)
			{
				return;
			}

			// The reported reason is whatever ExecutionDone held last; when no Shutdown, Restart
			// or subclass call set it, it is Finished, the enum's default.
			handler(this, new ExecutorDoneEventArgs(ExecutionDone));
		}

		/// <summary>
		/// Fires a <see cref="LoggableEvent"/> and records the current activity
		/// in the activity trace according to <paramref name="loggingPurpose"/>.
		/// </summary>
		/// <param name="loggingPurpose">Why the activity is being logged.</param>
		/// <param name="message">The message to log as a formatted string.</param>
		/// <param name="level">The level of severity for <paramref name="message"/>.</param>
		private void Log(
			LoggingPurpose loggingPurpose, string message, LoggableEventArgs.Levels level)
		{
			InvokeLoggableEvent(message, level);

			// ActivityStarted is passed on start and the others by ActivityDonePurpose; each other
			// value records the matching result in the trace, and an unlisted value throws after the
			// log event has already fired.
			switch (loggingPurpose)
			{
				case LoggingPurpose.ActivityStarted:
					_activityTraceBuilder.LogActivity(CurrentActivity, _currentActivityMetaData.ActivityId);
					break;
				case LoggingPurpose.ActivityEndedWithSuccess:
					_activityTraceBuilder.LogResult(CurrentActivity, ActivitiesExecutor.ActivityTrace.ActivityResult.Success, _currentActivityMetaData.ActivityId);
					break;
				case LoggingPurpose.ActivityEndedWithFailure:
					_activityTraceBuilder.LogResult(CurrentActivity, ActivitiesExecutor.ActivityTrace.ActivityResult.Failure, _currentActivityMetaData.ActivityId);
					break;
				case LoggingPurpose.ActivityEndedWithCancel:
					_activityTraceBuilder.LogResult(CurrentActivity, ActivitiesExecutor.ActivityTrace.ActivityResult.Cancel, _currentActivityMetaData.ActivityId);
					break;
				case LoggingPurpose.ActivityEndedWithSkip:
					_activityTraceBuilder.LogResult(CurrentActivity, ActivitiesExecutor.ActivityTrace.ActivityResult.Skip, _currentActivityMetaData.ActivityId);
					break;
				case LoggingPurpose.ActivityEndedWithRetry:
					_activityTraceBuilder.LogResult(CurrentActivity, ActivitiesExecutor.ActivityTrace.ActivityResult.Retry, _currentActivityMetaData.ActivityId);
					break;
				case LoggingPurpose.ActivityTerminated:
					_activityTraceBuilder.LogResult(CurrentActivity, ActivitiesExecutor.ActivityTrace.ActivityResult.Terminated, _currentActivityMetaData.ActivityId);
					break;
				default:
					throw new ArgumentException(Strings.LocalizedMessageS);
			}
		}
		#endregion
	}
}
