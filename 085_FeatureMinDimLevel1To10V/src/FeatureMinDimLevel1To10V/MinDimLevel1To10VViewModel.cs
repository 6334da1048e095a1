using FeatureGenerics.ViewModel;

namespace FeatureMinDimLevel1To10V
{
    public sealed class MinDimLevel1To10VViewModel : MinDimLevel1To10VViewModelData
    {
        public MinDimLevel1To10VViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Events are detached during the copy; one change notice follows it.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged();
        }
    }
}
