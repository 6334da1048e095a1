/*
 * A sealed emergency view model that subscribes to its events when it is constructed and keeps
 * those subscriptions in place across Copy.
 */
using FeatureGenerics.ViewModel;

using static Utility.FeatureSet;

namespace FeatureEmergency
{
    public sealed class EmergencyViewModel : EmergencyViewModelData
    {
        #region Constructor

        public EmergencyViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        #endregion Constructor

        #region Method Overrides

        /// <summary>
        /// The handlers are detached while base.Copy replaces the state and reattached afterwards,
        /// and only then is the change raised through InvokeViewModelChanged.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();

            base.Copy(model);

            SubscribeEvents();

            InvokeViewModelChanged(false);
        }

        #endregion Method Overrides
    }
}
