/*
 * Wraps the data view model so its events are subscribed at construction and detached while
 * another model's values are copied in, followed by one change notification.
 */
using System.ComponentModel.DataAnnotations;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureOccupancyDaylight
{
    public sealed class OccupancyDaylightViewModel : OccupancyDaylightViewModelData
    {
        public OccupancyDaylightViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            // Raised after resubscribing, so listeners observe the fully copied state.
            InvokeViewModelChanged();
        }
    }
}
