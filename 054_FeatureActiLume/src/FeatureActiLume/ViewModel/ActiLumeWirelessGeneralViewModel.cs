/*
 * Extends the wireless general view-model data and hooks its events once constructed; Copy
 * detaches those events while the base copy runs, re-attaches them and then raises
 * ViewModelChanged(false).
 */
using System.Collections.Generic;
using FeatureGenerics.ViewModel;

namespace FeatureActiLume.ViewModel
{
    public sealed class ActiLumeWirelessGeneralViewModel : ActiLumeWirelessGeneralViewModelData
    {
        #region Constructor

        public ActiLumeWirelessGeneralViewModel(string featureId, string readableName, List<int> availableModes, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, availableModes, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        #endregion


        #region Methods

        public override void Copy(FeatureViewModel model)
        {
            // Detaching first keeps events from being handled until all values are copied.
            UnsubscribeEvents();

            base.Copy(model);

            SubscribeEvents();

            InvokeViewModelChanged(false);
        }

        #endregion
    }
}
