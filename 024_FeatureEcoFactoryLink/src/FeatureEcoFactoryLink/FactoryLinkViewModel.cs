using FeatureGenerics.ViewModel;

namespace FeatureEcoFactoryLink
{
    /// <summary>
    /// View model for the luminaire name and version, wiring its parameter events once on
    /// construction and again after each copy.
    /// </summary>
    public sealed class FactoryLinkViewModel : FactoryLinkViewModelData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FactoryLinkViewModel"/> class.
        /// </summary>
        /// <param name="featureId">The identifier.</param>
        /// <param name="readableName">Name of the readable.</param>
        /// <param name="featureVersion">The feature version.</param>
        /// <param name="featureIdExtension">The feature number extension.</param>
        public FactoryLinkViewModel(string featureId,
                              string readableName,
                              int featureVersion = 1,
                              int? featureIdExtension = null)
          : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Unsubscribing before the base copy keeps the handlers from firing on the values
            // being copied in and from being attached twice.
            UnsubscribeEvents();

            base.Copy(model);

            // Note: Subscribe to events that will update the model and/or events that will update the
            //       TempViewModel with a signature change and assigned value so the base class knows model change occurred
            SubscribeEvents();

            // Raised once after the copy, since the copy itself ran with events detached.
            InvokeViewModelChanged(false);
        }
    }
}
