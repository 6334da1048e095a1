/*
 * Energy meter view model that calls SubscribeEvents when it is built. Copy unsubscribes before
 * the base copy, subscribes again after it, and then calls InvokeViewModelChanged with false.
 */
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureEnergyMeter
{
  public sealed class EnergyMeterViewModel : EnergyMeterViewModelData, IEnergyMeterValues
  {
    #region constructor / destructor

    public EnergyMeterViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
        : base(featureId, readableName, featureVersion, featureIdExtension)
    {
      SubscribeEvents();
    }
    #endregion

    public override void Copy(FeatureViewModel model)
    {
      UnsubscribeEvents();
      base.Copy(model);
      SubscribeEvents();

      InvokeViewModelChanged(false);
    }
  }
}
