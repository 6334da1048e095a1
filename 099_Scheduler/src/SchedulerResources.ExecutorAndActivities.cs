namespace Scheduler
{
    /// <summary>
    /// The texts the scheduler and its activities read. The schedule's and data container item's
    /// error texts are hidden behind members that hold no text here: each answers a placeholder
    /// naming itself.
    /// </summary>
    internal partial class SchedulerResources
    {
        internal static string ExecutorCmdWriteNotForCommType => ResourceManager.GetString("ExecutorCmdWriteNotForCommType", resourceCulture);

        internal static string ExecutorCommandFailedDueToTimeout => ResourceManager.GetString("ExecutorCommandFailedDueToTimeout", resourceCulture);

        internal static string ExecutorForEndForInvalidCount => ResourceManager.GetString("ExecutorForEndForInvalidCount", resourceCulture);

        internal static string ExecutorNullScheduleError => ResourceManager.GetString("ExecutorNullScheduleError", resourceCulture);

        internal static string ExecutorThreadName => ResourceManager.GetString("ExecutorThreadName", resourceCulture);

        internal static string ExecutorUnknownDcType => ResourceManager.GetString("ExecutorUnknownDcType", resourceCulture);

        internal static string ExecutorVerificationFailed => ResourceManager.GetString("ExecutorVerificationFailed", resourceCulture);

        internal static string RunningCmdNotAllowedError => ResourceManager.GetString("RunningCmdNotAllowedError", resourceCulture);

        internal static string Scheduler_Activity_CheckSchedulerFileActivity_Name => ResourceManager.GetString("Scheduler_Activity_CheckSchedulerFileActivity_Name", resourceCulture);

        internal static string Scheduler_Activity_ExecuteScheduleActivity_Accept => ResourceManager.GetString("Scheduler_Activity_ExecuteScheduleActivity_Accept", resourceCulture);

        internal static string Scheduler_Activity_ExecuteScheduleActivity_BusBusyFail => ResourceManager.GetString("Scheduler_Activity_ExecuteScheduleActivity_BusBusyFail", resourceCulture);

        internal static string Scheduler_Activity_ExecuteScheduleActivity_ErrorRunningScheduler => ResourceManager.GetString("Scheduler_Activity_ExecuteScheduleActivity_ErrorRunningScheduler", resourceCulture);

        internal static string Scheduler_Activity_ExecuteScheduleActivity_Fail => ResourceManager.GetString("Scheduler_Activity_ExecuteScheduleActivity_Fail", resourceCulture);

        internal static string Scheduler_Activity_ExecuteScheduleActivity_Name => ResourceManager.GetString("Scheduler_Activity_ExecuteScheduleActivity_Name", resourceCulture);

        internal static string Scheduler_Activity_ExecuteScheduleActivity_NetInitFail => ResourceManager.GetString("Scheduler_Activity_ExecuteScheduleActivity_NetInitFail", resourceCulture);

        internal static string Scheduler_Activity_ExecuteScheduleActivity_RcvFail => ResourceManager.GetString("Scheduler_Activity_ExecuteScheduleActivity_RcvFail", resourceCulture);

        internal static string Scheduler_Activity_ExecuteScheduleActivity_ResultAndResponse => ResourceManager.GetString("Scheduler_Activity_ExecuteScheduleActivity_ResultAndResponse", resourceCulture);

        internal static string Scheduler_Activity_ExecuteScheduleActivity_ResultWithoutResponse => ResourceManager.GetString("Scheduler_Activity_ExecuteScheduleActivity_ResultWithoutResponse", resourceCulture);

        internal static string Scheduler_Activity_ExecuteScheduleActivity_SndRcvFail => ResourceManager.GetString("Scheduler_Activity_ExecuteScheduleActivity_SndRcvFail", resourceCulture);

        internal static string Scheduler_Activity_LoadScheduleFileActivity_Name => ResourceManager.GetString("Scheduler_Activity_LoadScheduleFileActivity_Name", resourceCulture);

        internal static string rk => "SchedulerResources.rk";

        internal static string ro => "SchedulerResources.ro";

        internal static string rq => "SchedulerResources.rq";

        internal static string rr => "SchedulerResources.rr";

        internal static string rs => "SchedulerResources.rs";

        internal static string rt => "SchedulerResources.rt";

        internal static string sp => "SchedulerResources.sp";

        internal static string sq => "SchedulerResources.sq";
    }
}
