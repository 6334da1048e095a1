using FeatureGenerics.ViewModel;

namespace FeatureActiLume.ViewModel
{
    public sealed class ActiLumeWiredSceneViewModel : ActiLumeWiredSceneViewModelData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActiLumeWiredSceneViewModel"/> class.
        /// </summary>
        /// <param name="featureId">The feature identifier.</param>
        /// <param name="readableName">Name of the readable.</param>
        /// <param name="scene">The scene.</param>
        /// <param name="fullFunctionality">if set to <c>true</c> [full functionality].</param>
        /// <param name="featureVersion">The feature version.</param>
        /// <param name="featureIdExtension">The feature identifier extension.</param>
        public ActiLumeWiredSceneViewModel(string featureId, string readableName, int scene, bool fullFunctionality, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, scene, fullFunctionality, featureVersion, featureIdExtension)
        {
            // Subscribes after the base constructor has built the scene data.
            SubscribeEvents();
        }

        /// <summary>
        /// Copies the specified model.
        /// </summary>
        /// <param name="model">The model.</param>
        public override void Copy(FeatureViewModel model)
        {
            // Detached during base.Copy so per-item changes raise no events; one ViewModelChanged
            // follows the resubscription.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
    }
}
