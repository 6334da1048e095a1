using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics.ViewModel;
using FeatureGenerics;
using Utility;

namespace FeatureSrBridgeLoadSpecification
{
    /// <summary>
    /// View model for the SrBridgeLoadSpecification feature.
    /// </summary>
    public sealed class SrBridgeLoadSpecificationViewModel : SrBridgeLoadSpecificationViewModelData
    {
        #region Functions

        /// <summary>
        /// Constructor for the view model object for the SrBridgeLoadSpecification feature.
        /// </summary>
        /// <param name="featureId"></param>
        /// <param name="readableName"></param>
        /// <param name="featureVersion"></param>
        /// <param name="featureIdExtension"></param>
        public SrBridgeLoadSpecificationViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
             : base(featureId, readableName, featureVersion, featureIdExtension)
        {
        }

        /// <summary>
        /// Copies the input model settings to this model settings.
        /// </summary>
        /// <param name="model">The feature view model to copy settings from.</param>
        public override void Copy(FeatureViewModel model)
        {
            // Events are detached during the copy so the many property changes do not each raise
            // notifications.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            // One change notification is raised after events are re-attached, covering the whole
            // copy.
            InvokeViewModelChanged(false);
        }
        #endregion Functions
    }
}
