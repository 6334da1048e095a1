using FeatureGenerics.ViewModel;

namespace FeatureFcc
{
    /// <summary>
    /// ViewModel for Fcc data on real device feature content.
    /// </summary>
    public sealed class FccViewModel : FccViewModelData
    {
        #region Constructor

        /// <summary>
        /// Only constructor that is used during production.
        /// </summary>
        /// <param name="featureId"> The FCC feature id.</param>
        /// <param name="readableName">The readable name of the ViewModel.</param>
        /// <param name="featureVersion">The feature version (default is 1).</param>
        /// <param name="featureIdExtension">The featureId of the extension (default: null).</param>
        public FccViewModel(string featureId, string readableName,int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Subscribe event for propertyChanged 
            SubscribeEvents();
        }
        #endregion Constructor
        #region Public methods

        /// <summary>
        /// Copy's the parameters from the Model into the <see langword="new"/> Model (Model from type FccViewModel)
        /// </summary>
        /// <param name="model">Model used as reference</param>
        public override void Copy(FeatureViewModel model)
        {
            // Unsubscribe event for propertyChanged 
            UnsubscribeEvents();

            // Events stay unsubscribed during the base copy, so the many property changes it makes
            // do not each fire the change handlers; they are subscribed again straight after.
            base.Copy(model);

            // Subscribe event for propertyChanged 
            SubscribeEvents();

            // One change notification is raised once the copy is complete and events are live
            // again, so listeners see the finished state rather than a partial one.
            InvokeViewModelChanged();

        }

        #endregion Public methods
    }
}
