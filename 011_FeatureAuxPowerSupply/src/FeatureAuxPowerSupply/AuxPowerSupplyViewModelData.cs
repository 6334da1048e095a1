namespace FeatureAuxPowerSupply
{
    using System.Collections.Generic;
    using System.Linq;
    using FeatureGenerics.ViewModel;
    using Utility;

    /// <summary>
    /// ViewModel for the auxiliary power supply: one setting chosen from AuxPowerSupplyDefaults.AuxSupplyVoltageList.
    /// </summary>
    public class AuxPowerSupplyViewModelData : FeatureViewModel
    {
        #region Constructors

        public AuxPowerSupplyViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            _enabled = true;
            AuxSupplyVoltage.Min = AuxPowerSupplyDefaults.AuxSupplyVoltageList.Keys.Min();
            AuxSupplyVoltage.Max = AuxPowerSupplyDefaults.AuxSupplyVoltageList.Keys.Max();
            AuxSupplyVoltage.Value = AuxPowerSupplyDefaults.AuxSupplyVoltageList.Keys.First();
        }

        #endregion Constructors

        #region Properties

        public Parameter<byte> AuxSupplyVoltage => (Parameter<byte>)Parameters[FeatureSet.AuxPowerSupply.AuxSupplyVoltage];

        #endregion Properties

        #region Methods

        public override object Clone()
        {
            var clone = new AuxPowerSupplyViewModelData(FeatureId, ReadableName, FeatureVersion, FeatureIdExtension);
            clone.Copy(this);
            return clone;
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            return other is AuxPowerSupplyViewModelData && EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                { FeatureSet.AuxPowerSupply.AuxSupplyVoltage, new Parameter<byte>(FeatureSet.AuxPowerSupply.AuxSupplyVoltage, FeatureSet.AuxPowerSupply.ShortName) }
            };
        }

        #endregion Methods
    }
}
