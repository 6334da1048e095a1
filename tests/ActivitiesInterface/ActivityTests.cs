using System;
using System.Threading;
using ActivitiesInterface;
using Xunit;

namespace ActivitiesInterfaceTests
{
    /// <summary>The storage an activity works on; a new user action raises StorageChangedEvent as the workflow storage does.</summary>
    internal class Content : IActivityContent
    {
        private UserAction _userAction;
        public event EventHandler StorageChangedEvent;
        public UserAction UserAction
        {
            get => _userAction;
            set { _userAction = value; StorageChangedEvent?.Invoke(this, EventArgs.Empty); }
        }
        public bool EarlierActivityFailed { get; set; }
        public ExitCode LastExitCode { get; set; }
        public Tuple<string, string> StepAndGuiMessage { get; set; }
        public Tuple<string, string, object[]> StepAndGuiMessageParams { get; set; }
        public void SetCurrentStep(string step) { }
    }

    /// <summary>Reports the given purpose, or finishes as unsuccessful when it is null.</summary>
    internal sealed class Step : Activity
    {
        private readonly IMessagePurpose _purpose;
        public Step(IActivityContent content, bool waitForUserInput, IMessagePurpose purpose) : base(content, waitForUserInput) => _purpose = purpose;
        public override string Name => "Step";
        public IMessagePurpose Outcome;
        protected override void ResetActivity() => InvokeLoggableEvent("reset", LoggableEventArgs.Levels.Warning);
        protected override void RunActivity()
        {
            if (_purpose == null) FinishAsUnsuccessful(); else InvokeDone(_purpose);
        }
        public IMessagePurpose RunAndGetOutcome()
        {
            Done += (s, e) => Outcome = e.Purpose;
            Run();
            return Outcome;
        }
    }

    public class ActivityTests
    {
        [Fact]
        public void Run_ResetsUserAction_LogsAndReportsItsPurpose()
        {
            var content = new Content { UserAction = UserAction.Cancel };
            var step = new Step(content, false, new BatchSuccessPurpose());
            LoggableEventArgs logged = null;
            step.LoggableEvent += (s, e) => logged = e;

            Assert.IsType<BatchSuccessPurpose>(step.RunAndGetOutcome());
            Assert.Equal(UserAction.UnknownOrNotInteractive, content.UserAction);
            Assert.False(content.EarlierActivityFailed);
            Assert.Equal("reset", logged.Message);
            Assert.Equal(LoggableEventArgs.Levels.Warning, logged.Level);
            Assert.Equal(LoggableEventArgs.Type.Log, logged.LogType);
        }

        [Fact]
        public void EarlierActivityFailed_StaysSetAfterALaterSuccess()
        {
            var content = new Content();

            Assert.IsType<FailurePurpose>(new Step(content, false, null).RunAndGetOutcome());
            Assert.IsType<SuccessPurpose>(new Step(content, false, new SuccessPurpose()).RunAndGetOutcome());
            Assert.True(content.EarlierActivityFailed);
        }

        [Fact]
        public void FinishAsUnsuccessful_WaitsForTheUsersChoice()
        {
            var content = new Content();
            var step = new Step(content, true, null);
            var thread = new Thread(() => step.RunAndGetOutcome());
            thread.Start();

            // The user's choice counts only once the step waits for it, so it is given until the step ends.
            while (!thread.Join(20))
                content.UserAction = UserAction.CancelActivity;

            Assert.IsType<CancelPurpose>(step.Outcome);
            Assert.True(content.EarlierActivityFailed);
        }

        [Fact]
        public void Terminate_EndsTheWaitAsTerminated()
        {
            var step = new Step(new Content(), true, null);
            var thread = new Thread(() => step.RunAndGetOutcome());
            thread.Start();
            Thread.Sleep(50);

            step.Terminate();

            Assert.True(thread.Join(5000));
            Assert.IsType<TerminatedPurpose>(step.Outcome);
        }
    }
}
