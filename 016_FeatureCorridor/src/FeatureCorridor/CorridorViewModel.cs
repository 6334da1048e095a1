/*
 * Corridor view model that keeps its event handlers registered from construction onward and across
 * every copy.
 */
using FeatureGenerics.ViewModel;

namespace FeatureCorridor
{
    public sealed class CorridorViewModel : CorridorViewModelData
    {
        #region Constructor

        public CorridorViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Register event handler
            SubscribeEvents();
        }
        #endregion

        #region public methods
        public override void Copy(FeatureViewModel model)
        {
            // Unsubscribe event handler
            UnsubscribeEvents();
            base.Copy(model);

            // Subscribe event handler
            SubscribeEvents();
            InvokeViewModelChanged(true);
        }
        #endregion


    }
}
