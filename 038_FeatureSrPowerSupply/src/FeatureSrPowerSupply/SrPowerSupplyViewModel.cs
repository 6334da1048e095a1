/*
 * Adds event subscription to the power-supply view-model data: the constructor subscribes after
 * the base has built and defaulted its parameters, and Copy detaches handlers while copying, then
 * reattaches them and raises a change notification.
 */
namespace FeatureSrPowerSupply
{
    using static global::Utility.FeatureSet;

    public sealed partial class SrPowerSupplyViewModel : SrPowerSupplyViewModelData
    {
        public SrPowerSupplyViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            this.SubscribeEvents();
        }

        public override void Copy(global::FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            this.UnsubscribeEvents();
            base.Copy(model);
            this.SubscribeEvents();
            this.InvokeViewModelChanged(false);
        }

    }
}
