/*
 * Wraps the generated dipswitch data model and adds a flag so the base event subscription is
 * attached and detached at most once per state. Copy detaches events, copies the other model
 * through the data class, reattaches them, and then raises a change notification.
 */
using FeatureGenerics.ViewModel;

namespace FeatureDipswitch
{
    public sealed class DipswitchViewModel:DipswitchViewModelData
    {
        /// <summary>
        /// True while the base subscription is active, so repeated Subscribe or Unsubscribe calls
        /// become no-ops instead of attaching or detaching twice.
        /// </summary>
        private bool _subscribed;

        public DipswitchViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        #region Overriding the events

        /// <summary>
        /// Copy
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            // Detach first so the base subscription is not active while the fields are
            // overwritten, and restore it right after the copy.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();

            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// SubscribeEvents.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!_subscribed)
            {
                base.SubscribeEvents();
                _subscribed = true;
            }
        }

        /// <summary>
        /// UnsubscribeEvents.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (_subscribed)
            {
                base.UnsubscribeEvents();
                _subscribed = false;
            }
        }
        #endregion
    }
}
