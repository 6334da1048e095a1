/*
 * Concrete aux power supply view model that subscribes its events when it is built.
 */
namespace FeatureAuxPowerSupply
{
    using FeatureGenerics.ViewModel;

    public sealed class AuxPowerSupplyViewModel : AuxPowerSupplyViewModelData
    {
        #region Constructors

        public AuxPowerSupplyViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Events stay unsubscribed while base.Copy overwrites the data. A single change
            // notification is then raised after resubscribing.
            UnsubscribeEvents();

            base.Copy(model);

            SubscribeEvents();

            base.InvokeViewModelChanged(false);
        }

        #endregion Constructors
    }
}
