using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ActivitiesExecutor;
using ActivitiesInterface;
using Xunit;

namespace ActivitiesExecutorTests
{
    internal sealed class Content : IActivityContent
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

    /// <summary>Records each run in <see cref="Ran"/>; reports the purpose picked by the run count, or fails when it is null.</summary>
    internal sealed class Step : Activity
    {
        private readonly Func<int, IMessagePurpose> _outcome;
        private int _runs;
        public Step(string name, List<string> ran, Func<int, IMessagePurpose> outcome, bool waitForUserInput = false)
            : base(new Content(), waitForUserInput)
        {
            Name = name;
            Ran = ran;
            _outcome = outcome;
        }
        public override string Name { get; }
        public List<string> Ran { get; }
        public readonly ManualResetEventSlim Started = new ManualResetEventSlim();
        protected override void ResetActivity() { }
        protected override void RunActivity()
        {
            lock (Ran) Ran.Add(Name);
            InvokeLoggableEvent("in " + Name, LoggableEventArgs.Levels.Debug);
            Started.Set();
            var purpose = _outcome(++_runs);
            if (purpose == null) FinishAsUnsuccessful(); else InvokeDone(purpose);
        }
    }

    internal sealed class TestExecutor : Executor
    {
        private readonly ManualResetEventSlim _done = new ManualResetEventSlim();
        public ExecutionDone? Reason;
        public readonly List<string> Logged = new List<string>();
        public TestExecutor(StateMachine machine) : base(machine)
        {
            Done += (s, e) => { Reason = e.ExectionDoneReason; _done.Set(); };
            LoggableEvent += (s, e) => { lock (Logged) Logged.Add(e.Message); };
        }
        protected override void SetExecutionDoneReason() => ExecutionDone = ExecutionDone.SingleShot;
        public void WaitDone() => Assert.True(_done.Wait(10000), "the executor did not finish");
    }

    public class ExecutorTests
    {
        private readonly List<string> _ran = new List<string>();

        private static Transition Add(StateMachine machine, Step step, string onSuccess = null, string onFailure = null, string onRetry = null)
        {
            var transition = new Transition(step) { OnSuccess = onSuccess, OnFailure = onFailure, OnRetry = onRetry };
            machine.AddTransition(step.Name, transition);
            return transition;
        }

        [Fact]
        public void Start_RunsFromStartToFinal_AFailureTakingOnFailure()
        {
            var machine = new StateMachine();
            Add(machine, new Step("start", _ran, n => null), onSuccess: "end", onFailure: "recover");
            Add(machine, new Step("recover", _ran, n => new SuccessPurpose()), onSuccess: "end");
            Add(machine, new Step("end", _ran, n => new SuccessPurpose()));
            machine.StartActivityId = "start";
            machine.FinalActivitiesIds = new List<string> { "end" };
            var executor = new TestExecutor(machine);

            executor.Start();
            executor.WaitDone();

            Assert.Equal(new[] { "start", "recover", "end" }, _ran);
            Assert.Equal(ExecutionDone.SingleShot, executor.Reason);
            Assert.Contains("in recover", executor.Logged);
            Assert.Contains(executor.Logged, m => m.Contains("start") && m.Contains("FailurePurpose"));
            var trace = executor.ActivityTrace.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Equal(6, trace.Length);
            Assert.EndsWith("start ended with Failure", trace[1]);
        }

        [Fact]
        public void Shutdown_TerminatesTheCurrentActivityAndRunsTheShutdownActivity()
        {
            var machine = new StateMachine();
            var waiting = new Step("wait", _ran, n => null, waitForUserInput: true);
            Add(machine, waiting, onFailure: "end");
            Add(machine, new Step("end", _ran, n => new SuccessPurpose()));
            Add(machine, new Step("stop", _ran, n => new SuccessPurpose()));
            machine.StartActivityId = "wait";
            machine.FinalActivitiesIds = new List<string> { "end", "stop" };
            machine.ShutdownActivityId = "stop";
            var executor = new TestExecutor(machine);

            executor.Start();
            Assert.True(waiting.Started.Wait(10000));
            executor.Shutdown();
            executor.WaitDone();

            Assert.Equal(new[] { "wait", "stop" }, _ran);
            Assert.Equal(ExecutionDone.Shutdown, executor.Reason);
        }

        [Fact]
        public void Start_AfterACompletedRun_RunsAgainFromTheStartActivity()
        {
            var machine = new StateMachine();
            Add(machine, new Step("start", _ran, n => new SuccessPurpose()), onSuccess: "end");
            Add(machine, new Step("end", _ran, n => new SuccessPurpose()));
            machine.StartActivityId = "start";
            machine.FinalActivitiesIds = new List<string> { "end" };
            var executor = new TestExecutor(machine);
            var runs = new SemaphoreSlim(0);
            executor.Done += (s, e) => runs.Release();

            executor.Start();
            Assert.True(runs.Wait(10000));
            executor.Start();
            Assert.True(runs.Wait(10000));

            Assert.Equal(new[] { "start", "end", "start", "end" }, _ran);
            Assert.Equal(ExecutionDone.SingleShot, executor.Reason);
        }

        [Fact]
        public void ActivityTrace_KeepsTheLast100LinesBehindAClippedMarker()
        {
            var machine = new StateMachine();
            Add(machine, new Step("loop", _ran, n => n <= 60 ? (IMessagePurpose)new RetryPurpose() : new SuccessPurpose()), onSuccess: "end", onRetry: "loop");
            Add(machine, new Step("end", _ran, n => new SuccessPurpose()));
            machine.StartActivityId = "loop";
            machine.FinalActivitiesIds = new List<string> { "end" };
            var executor = new TestExecutor(machine);

            executor.Start();
            executor.WaitDone();

            var trace = executor.ActivityTrace.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Equal(62, _ran.Count);
            Assert.Equal(101, trace.Length);
            Assert.DoesNotContain(":", trace[0]);
            Assert.EndsWith("end ended with Success", trace[100]);
        }

        [Fact]
        public void Executor_RefusesAMachineWithoutStartActivity()
        {
            var error = Assert.Throws<ArgumentException>(() => new TestExecutor(new StateMachine()));
            Assert.Contains("no start activity", error.Message);
        }

        [Fact]
        public void StateMachine_RemovedTargetsAndNonFinalShutdownAreRefused()
        {
            var machine = new StateMachine();
            Add(machine, new Step("a", _ran, n => null), onSuccess: "b");
            Add(machine, new Step("b", _ran, n => null));
            machine.ModifyTransition("b", TransitionType.OnCancel, "a");

            Assert.Equal("b", machine.GetNextActivity("a", TransitionType.Success).ActivityId);
            Assert.Equal("a", machine.GetNextActivity("b", TransitionType.Cancel).ActivityId);
            Assert.Throws<ArgumentException>(() => machine.ShutdownActivityId = "b");
            machine.RemoveActivity("b");
            var error = Assert.Throws<ArgumentException>(() => machine.GetNextActivity("a", TransitionType.OnSuccess));
            Assert.Contains("activity a", error.Message);
        }
    }
}
