/*
 * Sealed view model for the AocMultiChannel feature that keeps its event subscriptions in step
 * when data is copied into it.
 */
using FeatureGenerics.ViewModel;
using System;
using Utility;

namespace FeatureAocMultiChannel
{
    public sealed class AocMultiChannelViewModel : AocMultiChannelViewModelData
    {
       public AocMultiChannelViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }
        public override void Copy(FeatureViewModel model)
        {
            // Handlers are detached while base.Copy replaces the data, then attached again
            // afterwards.
            UnsubscribeEvents();
            base.Copy(model);
            var data = model as AocMultiChannelViewModelData;

            if (data == null) { throw new ArgumentException("data to copy from must be of type AocMultiChannelViewModelData"); }

            SubscribeEvents();

            // Listeners are notified once, after the whole copy is complete.
            InvokeViewModelChanged(false);
        }
    }
}
