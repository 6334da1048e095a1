using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureFccRed
{
    /// <summary>
    ///     Viewmodel for the FC-C Redundancy feature
    /// </summary>
    /// <seealso cref="FeatureGenerics.ViewModel.FeatureViewModel" />
    public sealed class FccRedViewModel : FccRedViewModelData
    {
        #region Constructor

        /// <summary>
        ///     Initializes new FC-C Redundancy Viewmodel <see cref="FccRedViewModel" /> instance
        /// </summary>
        /// <param name="featureId">Identifier for the feature</param>
        /// <param name="readableName">Readable unique name for the feature</param>
        /// <param name="featureVersion">Version of the feature</param>
        /// <param name="featureIdExtension">Used to override a feature id's use on certain devices.</param>
        public FccRedViewModel(string featureId, string readableName, int featureVersion = 1,
            int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Events are subscribed only after the base constructor has finished initialising the
            // data.
            SubscribeEvents();
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        ///     Copies the contents of another <see cref="FccRedViewModel" /> to this instance
        /// </summary>
        /// <param name="model">
        ///     An instance of <see cref="FeatureViewModel" />, which will be copied to this instance
        /// </param>
        public override void Copy(FeatureViewModel model)
        {
            // Events are detached while the base copies values, so per-property handlers do not
            // fire during the bulk copy. They are attached again afterwards.
            UnsubscribeEvents();

            base.Copy(model);

            SubscribeEvents();

            // After events are restored, one change notification is raised for the whole copy.
            InvokeViewModelChanged(false);
        }

        #endregion Public Methods
    }
}
