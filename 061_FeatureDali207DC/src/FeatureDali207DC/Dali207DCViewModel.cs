/*
 * Sealed, concrete view model for the feature that attaches its event handlers when constructed
 * and keeps them attached across Copy.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using CommLayerInterface;

namespace FeatureDali207DC
{
    public sealed class Dali207DCViewModel : Dali207DCViewModelData
    {
        #region Constructor

        public Dali207DCViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        #endregion
        #region Public Methods

        #region Clone
        public override void Copy(FeatureViewModel model)
        {
            // Handlers are detached while base.Copy overwrites the data, then reattached, and one
            // change notification is raised.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(true);
        }
        #endregion
        #endregion
    }
}
