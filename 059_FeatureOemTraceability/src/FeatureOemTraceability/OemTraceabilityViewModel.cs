using FeatureGenerics.ViewModel;

namespace FeatureOemTraceability
{
    /// <summary>
    /// Sealed view model that adds event wiring on top of the data model.
    /// </summary>
    public sealed class OemTraceabilityViewModel : OemTraceabilityViewModelData
    {
        public OemTraceabilityViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();

            base.Copy(model);

            SubscribeEvents();

            InvokeViewModelChanged(false);
        }
    }
}
