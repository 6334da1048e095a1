using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureCodedMainsReceiver
{
    /// <summary>
    /// View model data of the coded mains receiver: the control output byte the device holds.
    /// </summary>
    public class CodedMainsReceiverViewModelData : FeatureViewModel
    {
        public CodedMainsReceiverViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            // The control output is the whole byte the device stores.
            ControlOutput.Min = byte.MinValue;
            ControlOutput.Max = byte.MaxValue;
        }

        /// <summary>
        /// Copy constructor used by Clone; the dictionary must exist before base.Copy fills it.
        /// </summary>
        private CodedMainsReceiverViewModelData(CodedMainsReceiverViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public Parameter<byte> ControlOutput => (Parameter<byte>)Parameters[FeatureSet.CodedMainsReceiver.ControlOutput];

        public override object Clone()
        {
            return new CodedMainsReceiverViewModelData(this);
        }

        public override void Copy(FeatureViewModel model)
        {
            if (!(model is CodedMainsReceiverViewModelData))
            {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(CodedMainsReceiverViewModelData)));
            }

            base.Copy(model);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var otherModel = other as CodedMainsReceiverViewModelData;
            return otherModel != null && EqualsWithParams(otherModel, compareEnable, compareConfiguration);
        }

        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                { FeatureSet.CodedMainsReceiver.ControlOutput, new Parameter<byte>(FeatureSet.CodedMainsReceiver.ControlOutput) }
            };
        }
    }
}
