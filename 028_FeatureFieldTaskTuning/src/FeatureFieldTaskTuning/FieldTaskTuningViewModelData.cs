using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using Utility;

namespace FeatureFieldTaskTuning
{
    /// <summary>
    /// View model data of the field task tuning feature: one tuning value, valid from 20 to 25 as
    /// the script accepts it.
    /// </summary>
    public class FieldTaskTuningViewModelData : FeatureViewModel
    {
        private const int MIN_TUNING_VALUE = 20;
        private const int MAX_TUNING_VALUE = 25;

        public FieldTaskTuningViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
        }

        private FieldTaskTuningViewModelData(FieldTaskTuningViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public Parameter<int> FieldTaskTuningValue
        {
            get { return (Parameter<int>)Parameters[FeatureSet.FieldTaskTuning.FieldTaskTuningValue]; }
        }

        public override object Clone()
        {
            return new FieldTaskTuningViewModelData(this);
        }

        public override void Copy(FeatureViewModel model)
        {
            if (!(model is FieldTaskTuningViewModelData))
            {
                throw new ArgumentException("Model is not FieldTaskTuningViewModel");
            }
            base.Copy(model);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            return other is FieldTaskTuningViewModelData && EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public sealed override void InitializeParameterDictionary()
        {
            Parameter<int> tuningValue = new Parameter<int>(FeatureSet.FieldTaskTuning.FieldTaskTuningValue, FeatureSet.FieldTaskTuning.LongName)
            {
                Min = MIN_TUNING_VALUE,
                Max = MAX_TUNING_VALUE,
                Value = MIN_TUNING_VALUE
            };
            Parameters = new Dictionary<string, Parameter> { { tuningValue.Name, tuningValue } };
        }
    }
}
