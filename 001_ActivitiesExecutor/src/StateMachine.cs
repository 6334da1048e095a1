using System;
using System.Collections.Generic;
using System.Linq;
using ActivitiesInterface;

namespace ActivitiesExecutor
{
    /// <summary>
    /// Represents a directed graph of activities.
    /// </summary>
    /// <remarks>
    /// StateMachine is of two kinds:
    /// - those, which have a FINAL activity to finish at with <see cref="FinalActivitiesIds"/>;
    /// - those without the final activity - they can only be finished with an expired transition.
    /// </remarks>
    public class StateMachine : IEquatable<StateMachine>
    {
        /// <summary>
        /// Keyed by activity id; each Transition holds the activity and the ids it moves to for
        /// each outcome.
        /// </summary>
        private readonly Dictionary<string, Transition> _transitions;
        /// <summary>
        /// Empty until assigned, and StartActivity returns null while it stays empty.
        /// </summary>
        private string _startActivityId;
        private List<string> _finalActivitiesIds;
        private string _shutdownActivityId;

        /// <summary>
        /// All ids start empty, so start, final and shutdown can only be set after AddTransition
        /// has registered the activities they name.
        /// </summary>
        public StateMachine()
        {
            _transitions = new Dictionary<string, Transition>();
            _startActivityId = string.Empty;
            _finalActivitiesIds = new List<string>();
            _shutdownActivityId = string.Empty;
        }

        #region Public Properties

        /// <summary>
        /// Activity id of the first activity to begin execution with.
        /// The chain of <see cref="Transition"/>s connects all the following activities.
        /// </summary>
        public string StartActivityId
        {
            set
            {
                // A null value makes ContainsKey throw ArgumentNullException before this check can
                // raise the not-found message.
                if (!_transitions.ContainsKey(value))
                {
                    throw new ArgumentException(
                        string.Format(Strings.ActivityNotFound,
                            value));
                }

                _startActivityId = value;
            }
        }

        /// <summary>
        /// <see cref="ActivityMetaData"/> of <see cref="StartActivityId"/>.
        /// </summary>
        public ActivityMetaData StartActivity => string.IsNullOrEmpty(_startActivityId)
            ? null
            : new ActivityMetaData(_startActivityId, GetTransition(_startActivityId).Activity,
                _finalActivitiesIds.Contains(_startActivityId));

        /// <summary>
        /// Activity ids of the activities considered final in the state machine.
        /// </summary>
        /// <remarks>
        /// State machine is considered terminated when transition chains is broken and can’t be continued.
        /// Each transition is either broken on an expired transition activity (if the state machine has no FINAL activity at the end),
        /// which is considered final in this case.
        /// Or a break is on the state machine’s terminating activity or may also be FINAL activity,
        /// if final activity has no reassigned transitions, to which it can restart.
        /// </remarks>
        public List<string> FinalActivitiesIds
        {
            // Every id is checked before the field changes, so one unknown id leaves the old list
            // in place.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                foreach (var item in value)
                {
                    if (!_transitions.ContainsKey(item))
                    {
                        throw new ArgumentException(
                            string.Format(Strings.ActivityNotFound, item));
                    }
                }

                // The caller's list is stored as given, so later changes to it bypass the check
                // above.
                _finalActivitiesIds = value;
            }
        }

        /// <summary>
        /// Activity Id of state machine's terminating activity. Depending on the protocol, state machine restarts right afterwards:
        /// that is true for scenarios without final activity, or with expired transition on the final one.
        /// </summary>
        /// <remarks>
        /// State machine is considered terminated when transition chains is broken and can’t be continued.
        /// Each transition is either broken on an expired transition activity (if the state machine has no FINAL activity at the end),
        /// which is considered final in this case.
        /// Or a break is on the state machine’s terminating activity or may also be FINAL activity,
        /// if final activity has no reassigned transitions, to which it can restart.
        /// </remarks>
        public string ShutdownActivityId
        {
            // Requires FinalActivitiesIds to be set first; the shutdown activity must already be
            // in the final list.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                // Replacing the final list later does not recheck this, so the shutdown id can
                // drop out of it.
                if (!_finalActivitiesIds.Contains(value))
                {
                    throw new ArgumentException(Strings.ShutdownActivityNotFinal);
                }

                _shutdownActivityId = value;
            }
        }

        /// <summary>
        /// <see cref="ActivityMetaData"/> of <see cref="ShutdownActivityId"/>.
        /// </summary>
        public ActivityMetaData ShutdownActivity => string.IsNullOrEmpty(_shutdownActivityId)
            ? null
            : new ActivityMetaData(_shutdownActivityId, GetTransition(_shutdownActivityId).Activity,
                _finalActivitiesIds.Contains(_shutdownActivityId));

        public System.Globalization.CultureInfo CurrentCultureInfo { get; set; }

        #endregion

        [Obsolete]
        internal Dictionary<string, Transition> TransitionsMap => _transitions;

        /// <summary>
        /// The id must be new; adding a second transition for the same id throws instead of
        /// replacing the first.
        /// </summary>
        public void AddTransition(string activityId, Transition transition)
        {
            // An empty id is rejected here, because the setters and lookups treat an empty id as
            // unset.
            if (string.IsNullOrEmpty(activityId))
            {
                throw new ArgumentNullException(nameof(activityId));
            }

            if (transition == null)
            {
                throw new ArgumentNullException(nameof(transition));
            }

            if (_transitions.ContainsKey(activityId))
            {
                throw new InvalidOperationException(string.Format(Strings.ActivityAlreadyExists, activityId));
            }

            _transitions.Add(activityId, transition);
        }

        /// <summary>
        /// If possible returns the next activity according to the specified transitiontype (eg: OnSuccess)
        /// </summary>
        /// <param name="currentActivityId">Activity id for which to look up the next available activity</param>
        /// <param name="transitionType">Transition type for current activity (will be used to find the appropriate activity to execute)</param>
        /// <returns>An instance of <see cref="ActivityMetaData"/></returns>
        /// <exception cref="ArgumentException">Will be thrown if currentActivityId or transition type parameters are invalid</exception>!
        public ActivityMetaData GetNextActivity(string currentActivityId, TransitionType transitionType)
        {
            // Throws ArgumentException if the current id is unknown, before the transition type is
            // checked.
            Transition currentTransition = GetTransition(currentActivityId);

            string targetActivityId = currentTransition.GetActivityIdForTransition(transitionType);

            // A missing outcome is an error here, not an end of the graph, so callers must check
            // for a final activity before asking for the next step.
            if (string.IsNullOrEmpty(targetActivityId))
            {
                throw new ArgumentException(string.Format(Strings.TransitionNotDefined, transitionType, currentActivityId));
            }

            // Throws if the target was removed or never added, so a dangling id only shows up at
            // this call.
            Transition targetTransition = GetTransition(targetActivityId);

            ActivitiesInterface.IActivity targetActivity = targetTransition.Activity;

            bool isFinalActivity = _finalActivitiesIds.Contains(targetActivityId);

            return new ActivityMetaData(targetActivityId, targetActivity, isFinalActivity);
        }

        /// <summary>
        /// Used to modify a transition on the specified activity. This method will remove the presently associated activity id
        /// for the transition type and replace with the new one
        /// </summary>
        public void ModifyTransition(string currentActivityId, TransitionType transitionType, string targetActivityId)
        {
            // Both ids must exist, so an edge can never be created to an activity that has not
            // been added yet.
            if (string.IsNullOrEmpty(currentActivityId))
            {
                throw new ArgumentNullException(nameof(currentActivityId));
            }

            if (string.IsNullOrEmpty(targetActivityId))
            {
                throw new ArgumentNullException(nameof(targetActivityId));
            }

            if (!_transitions.ContainsKey(currentActivityId))
            {
                throw new ArgumentException(
                    string.Format(Strings.ActivityNotFound, currentActivityId));
            }

            if (!_transitions.ContainsKey(targetActivityId))
            {
                throw new ArgumentException(
                    string.Format(Strings.ActivityNotFound, targetActivityId));
            }

            Transition currentTransition = GetTransition(currentActivityId);

            // Writes into the stored Transition directly, so the change is seen by everything
            // holding that object.
            currentTransition.SetActivityIdForTransition(transitionType, targetActivityId);
        }

        /// <summary>
        /// Removes the specified activity from the state machine and reassigns any transitions that target/need the removed activity. (Transitions targeting the removed activity are 
        /// set to NULL)!
        /// </summary>
        public void RemoveActivity(string activityId)
        {
            if (string.IsNullOrEmpty(activityId))
            {
                throw new ArgumentNullException(nameof(activityId));
            }

            if (!_transitions.ContainsKey(activityId))
            {
                throw new ArgumentException(
                    string.Format(Strings.ActivityNotFound, activityId));
            }

            // This does not clear a start, final or shutdown id equal to the removed one, so those
            // can still name it.
            _transitions.Remove(activityId);

            //Now loop through the remaining transitions and reassign any references to the activity that was removed!
            foreach (var activityMetaData in _transitions.Values)
            {
                if (activityMetaData.OnSuccess == activityId)
                {
                    // Assigning null removes the outcome entry, so GetNextActivity will throw for
                    // it rather than return a missing activity.
                    activityMetaData.OnSuccess = null;
                }

                if (activityMetaData.OnBatchSuccess == activityId)
                {
                    activityMetaData.OnBatchSuccess = null;
                }

                if (activityMetaData.OnFailure == activityId)
                {
                    activityMetaData.OnFailure = null;
                }

                if (activityMetaData.OnSkip == activityId)
                {
                    activityMetaData.OnSkip = null;
                }

                if (activityMetaData.OnRetry == activityId)
                {
                    activityMetaData.OnRetry = null;
                }

                if (activityMetaData.OnCancel == activityId)
                {
                    activityMetaData.OnCancel = null;
                }
            }
        }

        public bool Equals(StateMachine other)
        {
            if (other == null)
            {
                return false;
            }

            // Dictionary order and final list order both count, so two machines built in a
            // different order compare unequal.
            return
                _transitions.SequenceEqual(other._transitions, new TransitionPairComparer()) &&
                _startActivityId == other._startActivityId &&
                _finalActivitiesIds.SequenceEqual(other._finalActivitiesIds) &&
                _shutdownActivityId == other._shutdownActivityId;
        }

        /// <summary>
        /// Every lookup that misses goes through here and throws ArgumentException with the missing
        /// id.
        /// </summary>
        private Transition GetTransition(string activityId)
        {
            if (_transitions.TryGetValue(activityId, out Transition transition))
            {
                return transition;
            }

            throw new ArgumentException(string.Format(Strings.ActivityNotFound, activityId));
        }

        /// <summary>
        /// Only for SequenceEqual; its hash uses the key alone, which is enough because Equals also
        /// checks the key.
        /// </summary>
        private class TransitionPairComparer : IEqualityComparer<KeyValuePair<string, Transition>>
        {
            public bool Equals(
                KeyValuePair<string, Transition> x,
                KeyValuePair<string, Transition> y)
            {
                // A null key would throw here; AddTransition never stores one.
                if (x.Key.Equals(y.Key))
                {
                    // Transition.Equals compares only the outcome ids, not the activity instances.
                    if (x.Value.Equals(y.Value))
                    {
                        return true;
                    }
                }

                return false;
            }

            public int GetHashCode(KeyValuePair<string, Transition> obj)
            {
                return obj.Key == null ? 0 : obj.Key.GetHashCode();
            }
        }
    }
}
