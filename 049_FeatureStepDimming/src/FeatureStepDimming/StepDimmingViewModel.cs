/*
 * Holds step dimming view data and subscribes to its events on creation; copying detaches the
 * handlers, copies, reattaches them, then raises one change notice.
 */
using FeatureGenerics.ViewModel;

namespace FeatureStepDimming;

public sealed class StepDimmingViewModel : StepDimmingViewModelData
{
    public StepDimmingViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
        : base(featureId, readableName, featureVersion, featureIdExtension)
    {
        SubscribeEvents();
    }

    public override void Copy(FeatureViewModel model)
    {
        // Detaching first keeps the copy from running this model's own handlers; they are
        // reattached before the single notice below.
        UnsubscribeEvents();
        base.Copy(model);
        SubscribeEvents();
        base.InvokeViewModelChanged(false);
    }
}
