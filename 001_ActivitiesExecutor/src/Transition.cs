using System;
using System.Collections.Generic;
using System.Linq;
using ActivitiesInterface;

namespace ActivitiesExecutor
{
    /// <summary>
    /// Represents a determined activity with possible transition activities, depending on the current activity execution results.
    /// Each transition is associated with a <see cref="TransitionType"/>.
    /// </summary>
    /// <remarks>
    /// While executing the activity, an executor evaluates the execution results and calls <see cref="StateMachine.GetNextActivity"/>
    /// for the next activity execution.
    /// </remarks>
    public class Transition : ICloneable, IEquatable<Transition>
    {
        /// <summary>
        /// An outcome without a target has no entry at all, so null and empty both mean no next
        /// activity.
        /// </summary>
        private readonly Dictionary<TransitionType, string> _activityIds = new Dictionary<TransitionType, string>();

        /// <summary>
        /// An activity to execute
        /// </summary>
        public IActivity Activity { get; }

        /// <summary>
        /// Creates a state machine transition for a certain activity.
        /// </summary>
        /// <exception cref="ArgumentNullException">If <paramref name="activity"/> is null.</exception>
        public Transition(IActivity activity)
        {
            // The activity cannot change after construction, so a missing activity is rejected
            // here.
            if (activity == null)
            {
                throw new ArgumentNullException(nameof(activity));
            }

            Activity = activity;
        }

        /// <summary>
        /// Activity id to execute when the activity returns <see cref="TransitionType.OnSuccess"/> result.
        /// </summary>
        public string OnSuccess
        {
            get => GetActivityIdForTransition(TransitionType.OnSuccess);
            set => SetActivityIdForTransition(TransitionType.OnSuccess, value);
        }

        /// <summary>
        /// Activity id to execute when the multi-item activity returns <see cref="TransitionType.OnBatchSuccess"/> result.
        /// </summary>
        public string OnBatchSuccess
        {
            get => GetActivityIdForTransition(TransitionType.OnBatchSuccess);
            set => SetActivityIdForTransition(TransitionType.OnBatchSuccess, value);
        }

        /// <summary>
        /// Activity id to execute when activity returns <see cref="TransitionType.OnFailure"/> result.
        /// </summary>
        public string OnFailure
        {
            get => GetActivityIdForTransition(TransitionType.OnFailure);
            set => SetActivityIdForTransition(TransitionType.OnFailure, value);
        }

        /// <summary>
        /// Activity id to execute when activity returns <see cref="TransitionType.OnCancel"/> result.
        /// </summary>
        public string OnCancel
        {
            get => GetActivityIdForTransition(TransitionType.OnCancel);
            set => SetActivityIdForTransition(TransitionType.OnCancel, value);
        }

        /// <summary>
        /// Activity id to execute when activity returns <see cref="TransitionType.OnSkip"/> result.
        /// </summary>
        public string OnSkip
        {
            get => GetActivityIdForTransition(TransitionType.OnSkip);
            set => SetActivityIdForTransition(TransitionType.OnSkip, value);
        }

        /// <summary>
        /// Activity id to execute when activity returns <see cref="TransitionType.OnRetry"/> result.
        /// </summary>
        public string OnRetry
        {
            get => GetActivityIdForTransition(TransitionType.OnRetry);
            set => SetActivityIdForTransition(TransitionType.OnRetry, value);
        }

        /// <summary>
        /// Returns null for an unset outcome and never an empty string.
        /// </summary>
        public string GetActivityIdForTransition(TransitionType transitionType)
        {
            if (_activityIds.TryGetValue(transitionType, out string activityId))
            {
                return activityId;
            }

            return null;
        }

        public void SetActivityIdForTransition(TransitionType transitionType, string activityId)
        {
            // A null or empty id removes the entry rather than storing it, so cloning and equality
            // never see empty targets.
            if (!string.IsNullOrEmpty(activityId))
            {
                _activityIds[transitionType] = activityId;
            }
            else if (_activityIds.ContainsKey(transitionType))
            {
                _activityIds.Remove(transitionType);
            }
        }

        /// <summary>
        /// Clones the transition.
        /// <remarks>Clones transition activity binding, not the activity itself.</remarks>
        /// </summary>
        public object Clone()
        {
            // The activity is shared with the original, not copied. Only the outcome map is new,
            // so editing the clone leaves the original untouched.
            return new Transition(Activity)
            {
                OnSuccess = OnSuccess,
                OnBatchSuccess = OnBatchSuccess,
                OnFailure = OnFailure,
                OnCancel = OnCancel,
                OnRetry = OnRetry,
                OnSkip = OnSkip
            };
        }

        public bool Equals(Transition other)
        {
            if (other == null)
            {
                return false;
            }

            // Compares entries by outcome, so the order in which outcomes were set does not
            // matter.
            return _activityIds.Count == other._activityIds.Count
                && _activityIds.All(pair => other._activityIds.TryGetValue(pair.Key, out string id) && id == pair.Value);
        }
    }
}
