/*
 * Feature view model whose Copy unsubscribes events, copies the other model through the base
 * class, raises one change notification and then subscribes events again.
 */
using FeatureGenerics.ViewModel;

using static Utility.FeatureSet;


namespace FeatureLcu2071
{
    public sealed class Lcu2071ViewModel : Lcu2071ViewModelData
    {
        public Lcu2071ViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Subscribing here means Copy always starts from a subscribed state before its
            // unsubscribe and resubscribe pair.
            this.SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            this.UnsubscribeEvents();
            base.Copy(model);
            base.InvokeViewModelChanged(false);
            this.SubscribeEvents();
        }
    }
}
