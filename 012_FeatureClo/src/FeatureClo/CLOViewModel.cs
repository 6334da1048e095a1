/*
 * A sealed CLO view model that subscribes its events when it is built, unsubscribes them while
 * base.Copy runs, then raises a change notification and subscribes again.
 */
using FeatureGenerics.ViewModel;

namespace FeatureClo
{
   public sealed class CLOViewModel : CLOViewModelData
   {
      public CLOViewModel(string featureId, string readableName,  int featureVersion = 1, int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
         {
         SubscribeEvents();
      }

      public override void Copy(FeatureViewModel model)
      {
         UnsubscribeEvents();
         base.Copy(model);
         InvokeViewModelChanged(false);
         SubscribeEvents();
      }
   }
}
