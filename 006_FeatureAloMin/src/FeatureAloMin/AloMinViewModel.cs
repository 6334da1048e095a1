/*
 * A concrete AloMin view model that attaches its events on construction and keeps them detached
 * while Copy overwrites its state from another model.
 */
using System;
using FeatureGenerics.ViewModel;

namespace FeatureAloMin
{
    public sealed class AloMinViewModel : AloMinViewModelData
    {
        public AloMinViewModel(string featureId, string readableName, Int32 featureVersion = 1, Int32? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
        }
    }
}
