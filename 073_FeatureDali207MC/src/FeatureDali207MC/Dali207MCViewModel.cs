using FeatureGenerics.ViewModel;
using System;
using Utility;

namespace FeatureDali207MC
{
    /// <summary>
    /// Dali 207 MC's <see cref="FeatureViewModel"/>'s implementation.
    /// </summary>
    public sealed class Dali207MCViewModel : Dali207MCViewModelData
    {
        #region Constructors

        /// <summary>
        /// Initialize a new instance of <see cref="Dali207MCViewModel"/> 
        /// </summary>
        /// <param name="featureId"></param>
        public Dali207MCViewModel(string featureId,
                              String readableName,
                              int featureVersion,
                              Int32? featureIdExtension = null)
                             : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Subscription happens once here, which is why Copy has to unsubscribe before
            // replacing values and subscribe again afterwards.
            SubscribeEvents();
        }

        #endregion

        #region FeatureViewModel implementation
        /// <summary>
        /// Set whether the ViewModel selects channel to write(Multi-write feature).
        /// </summary>
        public bool IsPartialWrite { get; set; }
        #endregion

        #region Public methods

        /// <summary>
        /// Method Copy sets the copy of given view model to the caller instance of <see cref="Dali207MCViewModel"/>.
        /// </summary>
        /// <param name="model">An object <see cref="Dali207MCViewModel"/> to copy the values from.</param>
        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            // Handlers are detached during the copy so that setting each copied value does not
            // raise its own change handling. Only the single notification below is sent for the
            // whole copy.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            // Raised after subscribing again, so listeners see the fully copied state at once.
            base.InvokeViewModelChanged(FeatureConfig.lp(2) != 0);
        }

        #endregion
    }
}
