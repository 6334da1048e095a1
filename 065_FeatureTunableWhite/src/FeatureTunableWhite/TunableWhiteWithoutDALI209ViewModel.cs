/*
 * Keeps the view model's event subscriptions in step with its data: they are attached on
 * construction and detached while another model's values are copied in, then reattached.
 */
using FeatureGenerics.ViewModel;

namespace FeatureTunableWhite
{
    /// <summary>
    ///     The public view model for Tunable White Without DALI 209.
    /// </summary>
    public sealed class TunableWhiteWithoutDALI209ViewModel : TunableWhiteWithoutDALI209ViewModelData
    {
        public TunableWhiteWithoutDALI209ViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Subscriptions are dropped before base.Copy so that the bulk overwrite is not handled
            // per property; once the copy is done, one InvokeViewModelChanged call reports the
            // whole change.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(true);
        }
    }
}
