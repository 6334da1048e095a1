/*
 * Runs each loaded schedule in turn through its own ScheduleExecutor, starting from the root of
 * the current communication type's network layout. ResetActivity must run before RunActivity,
 * because it builds the executor dictionary keyed by schedule file type that the rest of the code
 * iterates. RunActivity starts one executor at a time and blocks on a WaitPulse. The state-change
 * handler releases it once every executor reports Stop. Item-executed events log each command's
 * result unless the command is a query of the running executor, and all handlers are detached at
 * the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ActivitiesInterface;
using CommLayerInterface;
using NetworkLayout;
using Traceability;
using Utility;

namespace Scheduler.Activity
{
    public class ExecuteScheduleActivity : ActivitiesInterface.Activity
    {
        /// <summary>
        /// This command type name is used to fetch the running executor's query command ids, which
        /// are left out of the output log.
        /// </summary>
        private const string COMMAND_TYPE_NAME = "Query";

        /// <summary>
        /// This field is shared between RunActivity, which waits on it, and OnScheduleStateChanged,
        /// which pulses it.
        /// </summary>
        private readonly WaitPulse _waitPulse = new WaitPulse();
        private readonly IExecuteScheduleActivityContent _activityContent;
        /// <summary>
        /// The dictionary is built in ResetActivity with one executor per schedule. RunActivity
        /// iterates it, and OnScheduleStateChanged compares the event sender against its last
        /// entry.
        /// </summary>
        private Dictionary<ScheduleFileTypes, ScheduleExecutor> _schedulersExecutor;
        /// <summary>
        /// This holds the executor currently being waited on. Its state ends the wait loop, and its
        /// command ids filter the output.
        /// </summary>
        private ScheduleExecutor _runningExecutor;

        public ExecuteScheduleActivity(IExecuteScheduleActivityContent activityContent, bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }


        public override string Name
        {
            get { return SchedulerResources.Scheduler_Activity_ExecuteScheduleActivity_Name; }
        }

        /// <summary>
        /// The property is false before ResetActivity builds the dictionary, and true only when
        /// each executor's state is Stop.
        /// </summary>
        private bool AllExecutorsStopped
        {
            get { return _schedulersExecutor != null && _schedulersExecutor.All(x => x.Value.State == ScheduleExecutorState.Stop); }
        }

        /// <summary>
        /// Asks each executor to stop. RunActivity checks Terminating after each schedule and
        /// breaks out of its loop.
        /// </summary>
        protected override void HandleTermination()
        {
            foreach (var executor in _schedulersExecutor.Values)
            {
                executor.Stop();
            }
        }

        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(Enum.GetName(typeof(SchedulerActivityStep), SchedulerActivityStep.Start));
            
            // The dictionary is rebuilt on every reset, so executors from an earlier run are
            // dropped.
            _schedulersExecutor = new Dictionary<ScheduleFileTypes, ScheduleExecutor>();
            foreach (var typeSchedule in _activityContent.Schedules)
            {
                // Each executor shares the content's CommunicationManager and DevLayer.
                var scheduleExecutor = new ScheduleExecutor(_activityContent.CommunicationManager, _activityContent.DevLayer, new NullTraceabilityController())
                {
                    Schedule = typeSchedule.Value
                };

                _schedulersExecutor.Add(typeSchedule.Key, scheduleExecutor);
            }
        }

        protected override void RunActivity()
        {
            if (_activityContent.Schedules != null)
            {
                //Execute the scheduler file, step by step Initialize/Verification/Load
                foreach (var type_schedule in _schedulersExecutor)
                {
                    // Each call blocks until that executor stops, so schedules run one after
                    // another and never overlap.
                    ExecuteScheduleFile(type_schedule.Value);

                    // Termination is only checked between schedules, so the schedule already
                    // running is waited out.
                    if (Terminating)
                        break;
                }
            }

            // An exception inside ExecuteScheduleFile is recorded in the exit code and message,
            // and the loop still moves on to the next schedule.
            ReachTheEnd(true);
        }

        private void ExecuteScheduleFile(ScheduleExecutor schedule)
        {
            // Handlers are attached each time a schedule runs and are removed only in ReachTheEnd.
            schedule.ScheduleStateChanged += OnScheduleStateChanged;
            schedule.ScheduleItemExecuted += OnScheduleItemExecuted;

            try
            {
                _activityContent.SetCurrentStep(Enum.GetName(typeof(SchedulerActivityStep), SchedulerActivityStep.Start));

                var root = _activityContent.CommunicationManager.GetNetworkLayout(_activityContent.CommunicationManager.CurrentCommType).Root;

                // This is assigned before Start so that handlers fired during Start already see
                // this executor.
                _runningExecutor = schedule;
                schedule.Start(root);

                // The state is rechecked after each wake-up, and the loop exits only once this
                // executor reports Stop.
                while (_runningExecutor.State != ScheduleExecutorState.Stop)
                    _waitPulse.Wait();
            }
            catch (Exception e)
            {
                InvokeLoggableEvent(string.Format(SchedulerResources.Scheduler_Activity_ExecuteScheduleActivity_ErrorRunningScheduler, e.Message), LoggableEventArgs.Levels.Error);
                // Sets the displayed step to Stop with an error-number-prefixed message, and the
                // exit code becomes UnexpectedException.
                _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(SchedulerActivityStep), SchedulerActivityStep.Stop), Languages.Languages.PrefixWithErrorNumber(Languages.Resources.ComponentStrings.Scheduler_Activity_ExecuteScheduleActivity_InvalidSchedulerFile));
                _activityContent.LastExitCode = ExitCode.UnexpectedException;
            }
        }

        private string GetExecResult(Result result)
        {
            // The default is the enum name, except SND_RCV_FAIL, which gets its own resource. The
            // switch then overrides the listed values. For example, ACCEPT maps to the Accept
            // resource, while an unlisted value such as one not in the switch stays as its name.
            // SND_FAIL and SND_RCV_FAIL share one resource.
            string retVal = result.Equals(Result.SND_RCV_FAIL) ? SchedulerResources.Scheduler_Activity_ExecuteScheduleActivity_SndRcvFail : result.ToString();
            switch (result)
            {
                case Result.FAIL:
                    retVal = SchedulerResources.Scheduler_Activity_ExecuteScheduleActivity_Fail;
                    break;
                case Result.ACCEPT:
                    retVal = SchedulerResources.Scheduler_Activity_ExecuteScheduleActivity_Accept;
                    break;
                case Result.NETWORK_NOT_INITIALIZE:
                    retVal = SchedulerResources.Scheduler_Activity_ExecuteScheduleActivity_NetInitFail;
                    break;
                case Result.RCV_FAIL:
                    retVal = SchedulerResources.Scheduler_Activity_ExecuteScheduleActivity_RcvFail;
                    break;
                case Result.SND_FAIL:
                    retVal = SchedulerResources.Scheduler_Activity_ExecuteScheduleActivity_SndRcvFail;
                    break;
                case Result.BUS_BUSY_FAIL:
                    retVal = SchedulerResources.Scheduler_Activity_ExecuteScheduleActivity_BusBusyFail;
                    break;
            }
            return retVal;
        }


        private void OnScheduleStateChanged(object sender, EventArgs eventArgs)
        {
            // When the sender is the dictionary's last executor and not all have stopped, the step
            // becomes End. Once every executor has stopped, the waiting RunActivity is pulsed. Any
            // other change is ignored.
            if (!AllExecutorsStopped && sender == _schedulersExecutor.Last().Value)
            {
                _activityContent.SetCurrentStep(Enum.GetName(typeof(SchedulerActivityStep), SchedulerActivityStep.End));
            }
            else if (AllExecutorsStopped)
            {
                _waitPulse.Pulse();
            }
        }

        private bool IsWaitCommand(int cmdId)
        {
            return ExecutorContainsCommand(cmdId);
        }

        private bool ExecutorContainsCommand(int cmdId)
        {
            // Gets the ids of the running executor's Query-type commands.
            IEnumerable<int> idsAux = _runningExecutor.GetCommandIds(COMMAND_TYPE_NAME);
            if (idsAux.Contains(cmdId))
                return true;

            return false;
        }


        private void OnScheduleItemExecuted(object sender, ScheduleItemExecutedEventArgs e)
        {
            // Output is written only when enabled, and the running executor's query commands are
            // skipped.
            if (_activityContent.ScheduleOutputEnabled && !IsWaitCommand(e.CmdId))
            {
                string output;

                // Response bytes are shown as hex only for FAIL results that carry data. All other
                // results log just the command name and the result text.
                if (e.Result == Result.FAIL && e.Data != null)
                {
                    string outputData = (e.Data == null) ? string.Empty : Conversion.ParseByteArrayToHexString(e.Data);
                    output = string.Format(SchedulerResources.Scheduler_Activity_ExecuteScheduleActivity_ResultAndResponse, e.CmdName, GetExecResult(e.Result), outputData);
                }
                else
                {
                    output = string.Format(SchedulerResources.Scheduler_Activity_ExecuteScheduleActivity_ResultWithoutResponse, e.CmdName, GetExecResult(e.Result));
                }
                InvokeLoggableEvent(output, LoggableEventArgs.Levels.Info, LoggableEventArgs.Type.Specific);
            }
        }


        private void ReachTheEnd(bool success)
        {
            // Detaches from every executor in the dictionary, including any that never ran because
            // of termination.
            foreach (var type_schedule in _schedulersExecutor)
            {
                type_schedule.Value.ScheduleStateChanged -= OnScheduleStateChanged;
                type_schedule.Value.ScheduleItemExecuted -= OnScheduleItemExecuted;
            }

            if (success)
            {
                InvokeDone(new SuccessPurpose());
            }
            else
            {
                FinishAsUnsuccessful();
            }
        }

    }
}
