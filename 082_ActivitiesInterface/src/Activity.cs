/*
 * Base class for a runnable step that reports its outcome through a Done event carrying an
 * IMessagePurpose, and sends log messages through LoggableEvent. Run clears the shared content's
 * UserAction, then calls the subclass's ResetActivity and RunActivity in that order. A subclass
 * can pause on a WaitPulse until a storage change on the content shows a user choice, or until
 * Terminate sets Terminating and pulses. FinishAsUnsuccessful turns the user's choice into a
 * purpose, and InvokeDone records any outcome other than retry or success in the content's
 * EarlierActivityFailed flag.
 */
using System;
using Utility;

namespace ActivitiesInterface
{
    public abstract class Activity : IActivity
    {
        private readonly IActivityContent _activityContent;
        /// <summary>
        /// One WaitPulse is shared by Wait and Pulse, so both Terminate and the storage-change
        /// handler act on the same waiter.
        /// </summary>
        private readonly WaitPulse _waitPulse = new WaitPulse();

        protected Activity(IActivityContent activityContent, bool waitForUserInput,
                           bool ignoreWarnings)
        {
            _activityContent = activityContent;
            WaitForUserInput = waitForUserInput;
            IgnoreWarnings = ignoreWarnings;
        }

        protected Activity(IActivityContent activityContent, bool waitForUserInput)
            : this(activityContent, waitForUserInput, false)
        {
        }

        public event EventHandler<StateEventArgs> Done;

        public event EventHandler<LoggableEventArgs> LoggableEvent;

        protected bool WaitForUserInput { get; private set; }

        protected bool IgnoreWarnings { get; private set; }

        protected bool Terminating { get; private set; }

        public void Run()
        {
            // Cleared before ResetActivity so that a choice left over from an earlier run does not
            // count as a completed interaction.
            _activityContent.UserAction = UserAction.UnknownOrNotInteractive;

            ResetActivity();

            RunActivity();
        }

        public void Terminate()
        {
            // Terminating is set before Pulse, so a Wait entered after this point skips waiting
            // because it checks the flag.
            Terminating = true;
            Pulse();

            HandleTermination();
        }

        protected virtual void HandleTermination()
        {
        }

        protected bool UserInteractionCompleted() =>
            _activityContent.UserAction != UserAction.UnknownOrNotInteractive;

        protected void WaitForUserToCompleteInteraction()
        {
            // Reset so that only a choice made after this call satisfies UserInteractionCompleted.
            _activityContent.UserAction = UserAction.UnknownOrNotInteractive;


            EventHandler eventHandler = (sender, e) =>
                                            {
                                                if (UserInteractionCompleted())
                                                    Pulse();
                                            };

            // The handler is attached only around the Wait and removed afterwards, so later
            // storage changes do not pulse.
            _activityContent.StorageChangedEvent += eventHandler;
            Wait();
            _activityContent.StorageChangedEvent -= eventHandler;
        }


        protected void InvokeDone(IMessagePurpose purpose)
        {
            // The flag only ever moves from false to true. For example, a SkipPurpose sets it, and
            // a later SuccessPurpose leaves it true. A TerminatedPurpose passed in also sets it.
            _activityContent.EarlierActivityFailed = _activityContent.EarlierActivityFailed ||
                                                     !(purpose is RetryPurpose ||
                                                       purpose is SuccessPurpose ||
                                                       purpose is BatchSuccessPurpose);

            if (Done != null)
            {
                // While terminating, subscribers see TerminatedPurpose, but EarlierActivityFailed
                // above was computed from the purpose that was passed in.
                Done(this, new StateEventArgs
                               {
                                   Purpose = Terminating ? new TerminatedPurpose() : purpose
                               });
            }
        }


        protected void InvokeLoggableEvent(string message, LoggableEventArgs.Levels level)
        {
            InvokeLoggableEvent(message, level, LoggableEventArgs.Type.Log);
        }

        protected void InvokeLoggableEvent(string message,
                                           LoggableEventArgs.Levels level,
                                           LoggableEventArgs.Type logType)
        {
            if (LoggableEvent != null)
            {
                // The timestamp is the local time at which the event is raised.
                var loggableEventArgs = new LoggableEventArgs(message, DateTime.Now, level, logType);
                LoggableEvent(this, loggableEventArgs);
            }
        }

        protected void Pulse()
        {
            _waitPulse.Pulse();
        }

        protected void Wait()
        {
            if (!Terminating)
                _waitPulse.Wait();
        }

        protected void FinishAsUnsuccessful()
        {
            // Without user input the outcome is always FailurePurpose.
            if (WaitForUserInput)
            {
                WaitForUserToCompleteInteraction();

                // Termination during the wait takes precedence over any choice the user made.
                if (Terminating)
                {
                    InvokeDone(new TerminatedPurpose());
                    return;
                }

                switch (_activityContent.UserAction)
                {
                    case UserAction.Skip:
                        InvokeDone(new SkipPurpose());
                        break;
                    case UserAction.Retry:
                        InvokeDone(new RetryPurpose());
                        break;
                    case UserAction.Cancel:
                        InvokeDone(new CancelPurpose());
                        break;
                    // Any UserAction other than Skip, Retry or Cancel ends as FailurePurpose.
                    default:
                        InvokeDone(new FailurePurpose());
                        break;
                }
            }
            else
            {
                InvokeDone(new FailurePurpose());
            }
        }

        public abstract string Name { get; }
        protected abstract void ResetActivity();
        protected abstract void RunActivity();
    }
}
