using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureSrBridgeRelaySwitchedOutput
{
    /// <summary>
    /// View model data of the relay switched output: the relay behaviour byte the device holds.
    /// </summary>
    public class SrBridgeRelaySwitchedOutputViewModelData : FeatureViewModel
    {
        public SrBridgeRelaySwitchedOutputViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            // The relay behaviour is the whole byte the device stores.
            RelayBehavior.Min = byte.MinValue;
            RelayBehavior.Max = byte.MaxValue;
        }

        /// <summary>
        /// Copy constructor used by Clone; the dictionary must exist before base.Copy fills it.
        /// </summary>
        private SrBridgeRelaySwitchedOutputViewModelData(SrBridgeRelaySwitchedOutputViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public Parameter<byte> RelayBehavior => (Parameter<byte>)Parameters[FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior];

        public override object Clone()
        {
            return new SrBridgeRelaySwitchedOutputViewModelData(this);
        }

        public override void Copy(FeatureViewModel model)
        {
            if (!(model is SrBridgeRelaySwitchedOutputViewModelData))
            {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(SrBridgeRelaySwitchedOutputViewModelData)));
            }

            base.Copy(model);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var otherModel = other as SrBridgeRelaySwitchedOutputViewModelData;
            return otherModel != null && EqualsWithParams(otherModel, compareEnable, compareConfiguration);
        }

        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                { FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior, new Parameter<byte>(FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior) }
            };
        }
    }
}
