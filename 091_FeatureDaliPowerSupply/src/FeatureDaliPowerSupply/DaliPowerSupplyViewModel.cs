/*
 * View models for the power supply feature, holding only the inherited enabled flag and no
 * parameters of their own. DaliPowerSupplyViewModelData supplies cloning, comparison, and copying
 * that raises a change notification. The sealed DaliPowerSupplyViewModel adds event subscription
 * at construction and again around each Copy.
 */
using FeatureGenerics.ViewModel;

namespace FeatureDaliPowerSupply
{
    public sealed class DaliPowerSupplyViewModel : DaliPowerSupplyViewModelData
    {
        public DaliPowerSupplyViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            this.SubscribeEvents();
        }

        /// <summary>
        /// The order is: resubscribe events, raise a change notification, then call base.Copy,
        /// which copies and raises a second notification, so listeners see two events per copy.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            this.UnsubscribeEvents();

            this.SubscribeEvents();

            this.InvokeViewModelChanged(true);

            base.Copy(model);
        }
    }

    public class DaliPowerSupplyViewModelData : FeatureViewModel
    {
        public DaliPowerSupplyViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            this._enabled = false;
        }

        private DaliPowerSupplyViewModelData(DaliPowerSupplyViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // Copy is virtual, but the object built here is the base data type, so
            // DaliPowerSupplyViewModelData.Copy runs and no events are subscribed.
            this.Copy(model);
        }
        public override object Clone()
        {
            return new DaliPowerSupplyViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            DaliPowerSupplyViewModelData viewModel = other as DaliPowerSupplyViewModelData;

            // Null or any other type compares as not equal.
            return viewModel == null ? false : this.EqualsWithParams(viewModel, compareEnable, compareConfiguration);
        }

        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);

            this.InvokeViewModelChanged(true);
        }

        public override void InitializeParameterDictionary()
        {
        }
    }
}
