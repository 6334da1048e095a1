using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureDwellTime
{
    /// <summary>
    /// Data model of the <see cref="DwellTimeViewModel"/>: the dwell-time active and enabled flags,
    /// each kept in its own memory bank.
    /// </summary>
    public class DwellTimeViewModelData : FeatureViewModel
    {
        public DwellTimeViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();

            HasEnabled = false;
            Active.Value = false;
            Enabled.Value = false;
        }

        private DwellTimeViewModelData(DwellTimeViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public Parameter<bool> Active
        {
            get { return (Parameter<bool>)Parameters[FeatureSet.DwellTime.Active]; }
        }

        public Parameter<bool> Enabled
        {
            get { return (Parameter<bool>)Parameters[FeatureSet.DwellTime.Enabled]; }
        }

        public override object Clone()
        {
            return new DwellTimeViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (!(other is DwellTimeViewModelData))
            {
                return false;
            }

            return base.EqualsWithParams(other, compareEnable, compareConfiguration);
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
                { FeatureSet.DwellTime.Active, new Parameter<bool>(FeatureSet.DwellTime.Active, FeatureSet.DwellTime.GetActiveDisplayLongName()) },
                { FeatureSet.DwellTime.Enabled, new Parameter<bool>(FeatureSet.DwellTime.Enabled) }
            };
        }
    }
}
