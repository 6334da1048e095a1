using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureBurnIn
{
    /// <summary>
    /// Data model of the <see cref="BurnInViewModel"/>: burn-in level and time, and whether the
    /// module's defaults are used instead of them.
    /// </summary>
    public class BurnInViewModelData : FeatureViewModel
    {
        /// <summary>
        /// The level and time ranges the script accepts.
        /// </summary>
        private const int MinLevel = 229;
        private const int MaxLevel = byte.MaxValue;
        private const int MaxTime = 64800;

        public BurnInViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();

            BurnInLevel.Max = MaxLevel;
            BurnInLevel.Min = MinLevel;
            BurnInLevel.Value = MaxLevel;
            BurnInTime.Max = MaxTime;
            BurnInTime.Min = 0;
            BurnInTime.Value = 0;
            DefaultLevel.Value = true;
            DefaultTime.Value = true;
        }

        private BurnInViewModelData(BurnInViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public Parameter<int> BurnInLevel
        {
            get { return (Parameter<int>)Parameters[FeatureSet.BurnIn.BurnInLevel]; }
        }

        public Parameter<int> BurnInTime
        {
            get { return (Parameter<int>)Parameters[FeatureSet.BurnIn.BurnInTime]; }
        }

        public Parameter<bool> DefaultLevel
        {
            get { return (Parameter<bool>)Parameters[FeatureSet.BurnIn.DefaultBurnInLevel]; }
        }

        public Parameter<bool> DefaultTime
        {
            get { return (Parameter<bool>)Parameters[FeatureSet.BurnIn.DefaultBurnInTime]; }
        }

        public override object Clone()
        {
            return new BurnInViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (!(other is BurnInViewModelData))
            {
                return false;
            }

            return base.EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public override bool ExtendedEquals(FeatureViewModel other)
        {
            return other is BurnInViewModelData;
        }

        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);

            InvokeViewModelChanged(false);
        }

        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>()
            {
                { FeatureSet.BurnIn.BurnInLevel, new Parameter<int>(FeatureSet.BurnIn.BurnInLevel, FeatureSet.BurnIn.BurnInLevel) },
                { FeatureSet.BurnIn.BurnInTime, new Parameter<int>(FeatureSet.BurnIn.BurnInTime, FeatureSet.BurnIn.BurnInTime) },
                { FeatureSet.BurnIn.DefaultBurnInLevel, new Parameter<bool>(FeatureSet.BurnIn.DefaultBurnInLevel, FeatureSet.BurnIn.DefaultBurnInLevel) },
                { FeatureSet.BurnIn.DefaultBurnInTime, new Parameter<bool>(FeatureSet.BurnIn.DefaultBurnInTime, FeatureSet.BurnIn.DefaultBurnInTime) }
            };
        }
    }
}
