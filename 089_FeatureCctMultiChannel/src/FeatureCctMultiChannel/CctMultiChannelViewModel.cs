/*
 * Provides the concrete CCT multi-channel view model. It subscribes to its events on construction.
 * Copy unsubscribes them while the base class copies the data, subscribes again, then fires one
 * forced change notification.
 */
using FeatureGenerics.ViewModel;
using System;

namespace FeatureCctMultiChannel
{
    public sealed class CctMultiChannelViewModel : CctMultiChannelViewModelData
    {
        public CctMultiChannelViewModel(string featureId,
            string readableName,
            int featureVersion = 1,
            int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Events are unsubscribed before copying, so the base copy runs without event handlers
            // attached.
            UnsubscribeEvents();

            CctMultiChannelViewModelData concreteViewModel = model as CctMultiChannelViewModelData;
            if (concreteViewModel != null)
            {
                base.Copy(model);
            }
            else
            {
                throw new ArgumentException(ResourceStrings.GetString(22243));
            }

            SubscribeEvents();
            // The notification is forced so listeners hear about the copy even though no handlers
            // were attached during it.
            InvokeViewModelChanged(forceFireEvent: true);
        }
    }
}
