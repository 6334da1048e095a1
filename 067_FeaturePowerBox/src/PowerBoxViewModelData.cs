using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeaturePowerBox
{
    /// <summary>
    /// Device information of the PowerBox; every parameter is read from the device and the feature
    /// has no enable switch.
    /// </summary>
    public class PowerBoxViewModelData : FeatureViewModel
    {
        public PowerBoxViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            HasEnabled = false;
            SerialNumber.Value = string.Empty;
            CommercialDesignation10Nc.Value = string.Empty;
            CommercialDesignationLlc.Value = string.Empty;
            SwVersion.Value = string.Empty;
        }

        private PowerBoxViewModelData(PowerBoxViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
        }

        #region Parameter

        public Parameter<string> SerialNumber => (Parameter<string>)Parameters[FeatureSet.PowerBox.SerialNumber];

        public Parameter<string> CommercialDesignation10Nc => (Parameter<string>)Parameters[FeatureSet.PowerBox.CommercialDesignation10Nc];

        public Parameter<string> CommercialDesignationLlc => (Parameter<string>)Parameters[FeatureSet.PowerBox.CommercialDesignationLlc];

        public Parameter<string> SwVersion => (Parameter<string>)Parameters[FeatureSet.PowerBox.SwVersion];

        #endregion

        public override object Clone()
        {
            return new PowerBoxViewModelData(this);
        }

        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);
            InvokeViewModelChanged(false);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (other as PowerBoxViewModelData == null)
                return false;
            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                {FeatureSet.PowerBox.SerialNumber, new Parameter<string>(FeatureSet.PowerBox.SerialNumber)},
                {FeatureSet.PowerBox.CommercialDesignation10Nc, new Parameter<string>(FeatureSet.PowerBox.CommercialDesignation10Nc)},
                {FeatureSet.PowerBox.CommercialDesignationLlc, new Parameter<string>(FeatureSet.PowerBox.CommercialDesignationLlc)},
                {FeatureSet.PowerBox.SwVersion, new Parameter<string>(FeatureSet.PowerBox.SwVersion)}
            };
        }
    }
}
