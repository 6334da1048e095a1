/*
 * A feature view model that keeps its event subscriptions active, except while it copies state
 * from another model.
 */
using System;

namespace FeatureAocDualChannel
{
    public sealed class AocDualChannelViewModel : AocDualChannelViewModelData
    {
        public AocDualChannelViewModel(string featureId, string readableName, int featureVersion = 0x01, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            AocDualChannelViewModelData data;

            // Events stay detached through the copy. They are reattached and one change
            // notification is raised only once the type check passes.
            UnsubscribeEvents();

            base.Copy(model);

            data = model as AocDualChannelViewModelData;
            // This check runs after base.Copy, so a mismatched model throws with the base state
            // already copied and events still detached.
            if (data == null)
                throw new ArgumentException(ResourceStrings.LookupString(22823));

            SubscribeEvents();

            InvokeViewModelChanged(false);
        }
    }
}
