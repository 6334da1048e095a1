namespace Scheduler.Activity
{
    public enum CheckScheduleFileActivityStep
    {
        Start,
        CheckMaxCount,
        InitializeCheck
    }
}
