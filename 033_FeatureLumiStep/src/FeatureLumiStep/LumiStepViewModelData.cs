using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureLumiStep
{
    /// <summary>
    /// View model data of LumiStep: how many hours before 6:00 the light dims (0 to 23) and the level
    /// it dims to (0 to 100 percent).
    /// </summary>
    public class LumiStepViewModelData : FeatureViewModel
    {
        private const int MAX_DIM_PERIOD = 23;
        private const int MAX_DIM_LEVEL = 100;

        public LumiStepViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            ValidateModelDelegate = LumiStepModelValidator.ValidateModelParameters;
            CorrectModelDelegate = LumiStepModelValidator.ValidateModel;
        }

        private LumiStepViewModelData(LumiStepViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            ValidateModelDelegate = LumiStepModelValidator.ValidateModelParameters;
            CorrectModelDelegate = LumiStepModelValidator.ValidateModel;
            base.Copy(model);
        }

        public Parameter<int> DimPeriod => (Parameter<int>)Parameters[FeatureSet.LumiStep.DimPeriod];

        public Parameter<int> DimLevel => (Parameter<int>)Parameters[FeatureSet.LumiStep.DimLevel];

        public override object Clone()
        {
            return new LumiStepViewModelData(this);
        }

        public override void Copy(FeatureViewModel model)
        {
            if (!(model is LumiStepViewModelData))
            {
                throw new ArgumentException("Model is not LumiStepViewModel");
            }
            base.Copy(model);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            return other is LumiStepViewModelData && EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                { FeatureSet.LumiStep.DimPeriod, new Parameter<int>(FeatureSet.LumiStep.DimPeriod) { Min = 0, Max = MAX_DIM_PERIOD, Value = 0 } },
                { FeatureSet.LumiStep.DimLevel, new Parameter<int>(FeatureSet.LumiStep.DimLevel) { Min = 0, Max = MAX_DIM_LEVEL, Value = MAX_DIM_LEVEL } }
            };
        }
    }
}
