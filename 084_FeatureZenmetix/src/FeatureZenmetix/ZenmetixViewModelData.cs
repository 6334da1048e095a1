using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureZenmetix
{
    /// <summary>
    /// View model data of the Zenmetix input: mode, active and inactive dim level, polarity, fade
    /// and delay times and the output-off switch. Each value may take the whole width the device
    /// stores it in: one byte, or two for the dim levels and the delays.
    /// </summary>
    public class ZenmetixViewModelData : FeatureViewModel
    {
        public ZenmetixViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The feature has its own enabled flag, read and written with the settings.
            HasEnabled = true;
            InitializeParameterDictionary();
            Mode.Max = Polarity.Max = FadeOnTime.Max = FadeOffTime.Max = byte.MaxValue;
            ActiveDimLevel.Max = InactiveDimLevel.Max = HoldOffDelay.Max = SwitchOffDelay.Max = ushort.MaxValue;
        }

        /// <summary>
        /// Copy constructor used by Clone; the dictionary must exist before base.Copy fills it.
        /// </summary>
        private ZenmetixViewModelData(ZenmetixViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            HasEnabled = model.HasEnabled;
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public Parameter<int> Mode => (Parameter<int>)Parameters[FeatureSet.Zenmetix.Mode];
        public Parameter<int> ActiveDimLevel => (Parameter<int>)Parameters[FeatureSet.Zenmetix.ActiveDimLevel];
        public Parameter<int> InactiveDimLevel => (Parameter<int>)Parameters[FeatureSet.Zenmetix.InactiveDimLevel];
        public Parameter<int> Polarity => (Parameter<int>)Parameters[FeatureSet.Zenmetix.Polarity];
        public Parameter<int> FadeOnTime => (Parameter<int>)Parameters[FeatureSet.Zenmetix.FadeOnTime];
        public Parameter<int> FadeOffTime => (Parameter<int>)Parameters[FeatureSet.Zenmetix.FadeOffTime];
        public Parameter<int> HoldOffDelay => (Parameter<int>)Parameters[FeatureSet.Zenmetix.HoldOffDelay];
        public Parameter<int> SwitchOffDelay => (Parameter<int>)Parameters[FeatureSet.Zenmetix.SwitchOffDelay];
        public Parameter<bool> EnableOutputOff => (Parameter<bool>)Parameters[FeatureSet.Zenmetix.EnableOutputOff];

        public override object Clone()
        {
            return new ZenmetixViewModelData(this);
        }

        public override void Copy(FeatureViewModel model)
        {
            if (!(model is ZenmetixViewModelData))
            {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(ZenmetixViewModelData)));
            }

            base.Copy(model);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var otherModel = other as ZenmetixViewModelData;
            return otherModel != null && EqualsWithParams(otherModel, compareEnable, compareConfiguration);
        }

        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                { FeatureSet.Zenmetix.Mode, new Parameter<int>(FeatureSet.Zenmetix.Mode) },
                { FeatureSet.Zenmetix.ActiveDimLevel, new Parameter<int>(FeatureSet.Zenmetix.ActiveDimLevel) },
                { FeatureSet.Zenmetix.InactiveDimLevel, new Parameter<int>(FeatureSet.Zenmetix.InactiveDimLevel) },
                { FeatureSet.Zenmetix.Polarity, new Parameter<int>(FeatureSet.Zenmetix.Polarity) },
                { FeatureSet.Zenmetix.FadeOnTime, new Parameter<int>(FeatureSet.Zenmetix.FadeOnTime) },
                { FeatureSet.Zenmetix.FadeOffTime, new Parameter<int>(FeatureSet.Zenmetix.FadeOffTime) },
                { FeatureSet.Zenmetix.HoldOffDelay, new Parameter<int>(FeatureSet.Zenmetix.HoldOffDelay) },
                { FeatureSet.Zenmetix.SwitchOffDelay, new Parameter<int>(FeatureSet.Zenmetix.SwitchOffDelay) },
                { FeatureSet.Zenmetix.EnableOutputOff, new Parameter<bool>(FeatureSet.Zenmetix.EnableOutputOff) }
            };
        }
    }

    public sealed class ZenmetixViewModel : ZenmetixViewModelData
    {
        public ZenmetixViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Events are detached during the copy; one change notice follows it.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged();
        }
    }
}
