using FeatureGenerics.ViewModel;

namespace FeatureCodedLightInjector
{
    public sealed class CodedLightInjectorViewModel : CodedLightInjectorViewModelData
    {
        public CodedLightInjectorViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        /// <summary>
        /// Events are detached during the base copy so the copied values raise no change handling,
        /// then attached again.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
        }
    }
}
