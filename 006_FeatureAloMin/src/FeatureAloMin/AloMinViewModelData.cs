using System;
using System.Collections.Generic;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureAloMin
{
    /// <summary>
    /// ViewModel for feature AloMin: one percentage, 0 to 40 as the script accepts it.
    /// </summary>
    public class AloMinViewModelData : FeatureViewModel
    {
        public AloMinViewModelData(string featureId, string readableName, Int32 featureVersion = 1, Int32? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            _enabled = true;
            AloMinValue.Min = 0;
            AloMinValue.Max = 40;
            AloMinValue.Value = 0;
        }

        public Parameter<int> AloMinValue
        {
            get { return (Parameter<int>)Parameters[FeatureSet.AloMin.AloMinValue]; }
        }

        public override object Clone()
        {
            AloMinViewModelData clone = new AloMinViewModelData(FeatureId, ReadableName, FeatureVersion, FeatureIdExtension);
            clone.Copy(this);
            return clone;
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                { FeatureSet.AloMin.AloMinValue, new Parameter<int>(FeatureSet.AloMin.AloMinValue, FeatureSet.AloMin.ShortName) { Unit = FeatureGenericStrings.ViewModel_Percentage } }
            };
        }
    }
}
