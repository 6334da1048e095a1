/*
 * A sealed view model that subscribes its events when built and, on Copy, refreshes its data from
 * another model, then raises one change notice.
 */
using FeatureGenerics.ViewModel;

namespace FeatureActiLume.ViewModel
{
    public sealed class ActiLumeGeneralViewModel : ActiLumeGeneralViewModelData
    {
        public ActiLumeGeneralViewModel(string featureId, string readableName, bool fullFunctionality, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, fullFunctionality, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Handlers stay detached while base.Copy overwrites the data.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
    }
}
