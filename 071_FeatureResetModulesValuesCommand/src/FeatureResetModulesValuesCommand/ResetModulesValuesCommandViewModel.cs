/*
 * Wraps the generated view model data so its event subscriptions survive a copy.
 */
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureResetModulesValuesCommand
{
    public sealed class ResetModulesValuesCommandViewModel : ResetModulesValuesCommandViewModelData
    {
        public ResetModulesValuesCommandViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Handlers are detached while base.Copy overwrites the values and are reattached
            // before the change is announced; base.Copy throws ArgumentException on a model of
            // another type.
            UnsubscribeEvents();

            base.Copy(model);

            SubscribeEvents();

            base.InvokeViewModelChanged(true);
        }
    }
}
