using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureOsGlb
{
    /// <summary>
    /// Data model of the <see cref="OsGlbViewModel"/>: occupancy sharing and the group light
    /// behavior byte.
    /// </summary>
    public class OsGlbViewModelData : FeatureViewModel
    {
        public OsGlbViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();

            HasEnabled = false;
            OccupancySharingEnabled.Value = false;
            // The behavior is one byte of the device, so its whole range is allowed.
            GroupLightBehavior.Min = byte.MinValue;
            GroupLightBehavior.Max = byte.MaxValue;
            GroupLightBehavior.Value = byte.MinValue;
        }

        private OsGlbViewModelData(OsGlbViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public Parameter<bool> OccupancySharingEnabled
        {
            get { return (Parameter<bool>)Parameters[FeatureSet.OsGlb.OccupancySharingEnabled]; }
        }

        public Parameter<byte> GroupLightBehavior
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.OsGlb.GroupLightBehavior]; }
        }

        public override object Clone()
        {
            return new OsGlbViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (!(other is OsGlbViewModelData))
            {
                return false;
            }

            return base.EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public override bool ExtendedEquals(FeatureViewModel other)
        {
            return other is OsGlbViewModelData;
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
                { FeatureSet.OsGlb.OccupancySharingEnabled, new Parameter<bool>(FeatureSet.OsGlb.OccupancySharingEnabled, FeatureSet.OsGlb.GetOccShareEnableDisplayLongName()) },
                { FeatureSet.OsGlb.GroupLightBehavior, new Parameter<byte>(FeatureSet.OsGlb.GroupLightBehavior, FeatureSet.OsGlb.GetGroupLightBehaviorDisplayLongName()) }
            };
        }
    }
}
