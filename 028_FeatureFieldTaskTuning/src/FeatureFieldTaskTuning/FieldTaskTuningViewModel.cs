/*
 * Defines the field task tuning view model and keeps its event subscriptions in step with copying.
 */
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureFieldTaskTuning
{
    /// <summary>
    /// Implementation of a FeatureViewModel
    /// </summary>
    public sealed class FieldTaskTuningViewModel : FieldTaskTuningViewModelData
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FieldTaskTuningViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            this.SubscribeEvents();
        }

        #region Abstract Methods
        public override void Copy(FeatureViewModel model)
        {
            // Events are unsubscribed while base.Copy overwrites values, so the handlers do not
            // react to each copied field; one change notification is raised before subscribing
            // again.
            this.UnsubscribeEvents();
            base.Copy(model);
            base.InvokeViewModelChanged(true);
            this.SubscribeEvents();
        }
        #endregion
    }
}
