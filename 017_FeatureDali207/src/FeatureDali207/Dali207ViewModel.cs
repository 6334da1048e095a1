/*
 * Sealed Dali207 view model that adds event subscription to the data class. Its constructor
 * subscribes right away. Copy detaches the handlers while the inherited copy overwrites the state,
 * then reattaches them and raises a change notification.
 */
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;

namespace FeatureDali207
{
    public sealed class Dali207ViewModel : Dali207ViewModelData
    {
        public Dali207ViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }
        
        public override void Copy(FeatureViewModel model)
        {
            // Handlers stay detached for the whole of base.Copy, so they are not wired up while
            // parameters are being replaced.
            UnsubscribeEvents();
            
            base.Copy(model);

            SubscribeEvents();

            InvokeViewModelChanged(false);
        }
    }
}
