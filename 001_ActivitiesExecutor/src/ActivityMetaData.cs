using ActivitiesInterface;

namespace ActivitiesExecutor
{
    /// <summary>
    /// Holds data required to execute an activity
    /// </summary>
    public class ActivityMetaData
    {
        /// <summary>
        /// Nothing is checked here; StateMachine passes ids it has already checked and the final
        /// flag it looked up.
        /// </summary>
        public ActivityMetaData(string activityId, IActivity activity, bool isFinalActivity)
        {
            ActivityId = activityId;
            Activity = activity;
            IsFinalActivity = isFinalActivity;
        }

        /// <summary>
        /// The activity id.
        /// </summary>
        public string ActivityId { get; private set; }
        /// <summary>
        /// The activity instance that must be executed.
        /// </summary>
        public IActivity Activity { get; private set; }
        /// <summary>
        /// Is it the final activity or not? This should always be true for the last activity,
        /// if transitions are not re-assigned to the final activity.
        /// </summary>
        public bool IsFinalActivity { get; private set; }
    }
}
