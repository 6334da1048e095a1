/*
 * Subscribes to events when constructed, and copies another feature view model with its
 * subscriptions detached, raising the change notification before resubscribing.
 */
using System.Security.Cryptography;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureTunableWhite
{
    public sealed class TunableWhiteViewModel : TunableWhiteViewModelData
    {
        public TunableWhiteViewModel(string featureId, string readableName, int featureVersion = 1,
            int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            // Detaching first keeps this instance's handlers from running while the base copy and
            // notification update its state; they are reattached afterwards.
            UnsubscribeEvents();

            base.Copy(model);
            InvokeViewModelChanged(model.ViewModelHasData);

            SubscribeEvents();
        }  
    }
}
