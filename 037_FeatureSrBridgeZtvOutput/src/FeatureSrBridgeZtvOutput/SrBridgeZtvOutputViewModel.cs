/*
 * Sealed view model whose Copy runs the data class's type-checked copy between UnsubscribeEvents
 * and SubscribeEvents, then calls InvokeViewModelChanged(false).
 */
using FeatureGenerics.ViewModel;

namespace FeatureSrBridgeZtvOutput
{
    public sealed class SrBridgeZtvOutputViewModel : SrBridgeZtvOutputViewModelData
    {
        public SrBridgeZtvOutputViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) :
                  base(featureId, readableName, featureVersion, featureIdExtension)
        {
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
