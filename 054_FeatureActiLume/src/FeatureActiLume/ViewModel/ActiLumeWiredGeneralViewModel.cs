/*
 * Concrete general view model for wired features. It subscribes its event handlers on
 * construction. In Copy it detaches them while the base copy runs, so one ViewModelChanged
 * notification follows the copy instead of many.
 */
using System.Collections.Generic;
using FeatureGenerics.ViewModel;

namespace FeatureActiLume.ViewModel
{
    public sealed class ActiLumeWiredGeneralViewModel : ActiLumeWiredGeneralViewModelData
    {
        public ActiLumeWiredGeneralViewModel(string featureId, string readableName, List<int> availableModes, 
            int featureVersion = 1, int? featureIdExtension = default)
           : base(featureId, readableName, availableModes, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
    }
}
