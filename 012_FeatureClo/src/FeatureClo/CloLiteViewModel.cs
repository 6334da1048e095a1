namespace FeatureClo
{
    /// <summary>
    /// Implements the view model for the CLO-Lite feature
    /// </summary>
    public sealed class CloLiteViewModel : CloLiteViewModelData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CloLiteViewModel" /> class
        /// </summary>
        /// <param name="featureId">The feature id</param>
        /// <param name="readableName">The readable name of the feature for presenting on a graphical user interface</param>
        /// <param name="featureVersion">The version of the device firmware that is required for the feature to be enabled on the device</param>
        /// <param name="featureIdExtension">The value of the extension belonging to the feature id tag for the feature</param>
        public CloLiteViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Subscription happens after the base constructor, so changes made during base
            // initialization raise no handler calls from this class.
            this.SubscribeEvents();
        }

        /// <summary>
        /// Copies the data from a given view model to this view model instance. NOTE: Data is copied by value, not by reference (e.g. modifying FeatureEnabled in the copied view model instance will not modify the FeatureEnabled settings of the source view model instance)
        /// </summary>
        /// <param name="model">The source view model instance that should be copied</param>
        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            // Unsubscribe events to ensure OnViewModelChanged is only called one time
            this.UnsubscribeEvents();

            // Copy the information
            base.Copy(model);

            // Notify that the view model has changed
            this.InvokeViewModelChanged(true);

            // Subscribe events again
            this.SubscribeEvents();
        }
    }
}
