/*
 * Adds event subscriptions to the inherited view-model data. They are attached on construction and
 * suspended while another model's values are copied in.
 */
using FeatureGenerics.ViewModel;
using System.Windows;
using Utility;

namespace FeatureLcu2070
{
    public sealed class Lcu2070ViewModel : Lcu2070ViewModelData
    {
        public Lcu2070ViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            base.Copy(model);

            SubscribeEvents();
            // This raises one change notification with false, after the handlers are attached
            // again.
            InvokeViewModelChanged(false);
        }
    }
}
