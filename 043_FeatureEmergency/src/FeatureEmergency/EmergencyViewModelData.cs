/*
 * Holds the emergency feature's view-model state: two plain flags plus two entries in the base
 * Parameters dictionary, a level parameter and a dimming switch, which typed accessors fetch by
 * key. The public constructor builds the dictionary and then applies defaults. The private copy
 * constructor, used by Clone, builds a new dictionary and copies the flags before handing the rest
 * to the base Copy. Copy does the same on an existing instance and then raises the view-model
 * changed notification. Comparison against device data goes through EqualsWithParams only when the
 * other model is of this type.
 */
using System;
using FeatureGenerics.ViewModel;

namespace FeatureEmergency
{
    public class EmergencyViewModelData : FeatureViewModel
    {
        public EmergencyViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // InitializeParameterDictionary must run before SetDefaultValues, because the defaults
            // are written through EmergencyLevel and DimmingEnabled, which cast entries fetched
            // from Parameters by key.
            this.InitializeParameterDictionary();
            this.SetDefaultValues();
        }

        private EmergencyViewModelData(EmergencyViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // The dictionary is built here, as in the public constructor, so that both keys are
            // present when the accessors and base.Copy use them.
            this.InitializeParameterDictionary();
            this.LevelInArcPower = model.LevelInArcPower;
            this.HasDimmingOption = model.HasDimmingOption;
            base.Copy(model);
        }

        public bool LevelInArcPower { get; set; }

        public bool HasDimmingOption { get; set; }

        /// <summary>
        /// Casts the entry stored under the level key, which relies on
        /// InitializeParameterDictionary having stored a Parameter&lt;int&gt; under that key.
        /// </summary>
        public Parameter<int> EmergencyLevel => (Parameter<int>)this.Parameters[ParameterKeys.EmergencyLevelKey];

        public Parameter<bool> DimmingEnabled => (Parameter<bool>)Parameters[ParameterKeys.DimmingEnabledKey];

        public override object Clone()
        {
            return new EmergencyViewModelData(this);
        }

        /// <summary>
        /// Any model of another type, or null, skips the parameter comparison and gets the fallback
        /// result below.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            EmergencyViewModelData emergencyViewModelData = other as EmergencyViewModelData;
            if (emergencyViewModelData != null)
            {
                return this.EqualsWithParams(other, compareEnable, compareConfiguration);
            }

            return ConstantLookup.mb(0) != 0;
        }

        /// <summary>
        /// Rejects a model of any other type with ArgumentException before touching any state, so
        /// this instance is left unchanged.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            EmergencyViewModelData emergencyViewModelData = model as EmergencyViewModelData;
            if (emergencyViewModelData == null)
            {
                throw new ArgumentException(StringLookup.ly(28570));
            }

            LevelInArcPower = emergencyViewModelData.LevelInArcPower;
            HasDimmingOption = emergencyViewModelData.HasDimmingOption;
            base.Copy(model);
            // The notification is raised after the flags and base data have been copied, so
            // listeners see the complete new state.
            base.InvokeViewModelChanged(ConstantLookup.mb(0) != 0);
        }

        /// <summary>
        /// Replaces the whole Parameters dictionary, so earlier entries and their values are
        /// dropped. The keys and parameter types must match the casts in the two accessors.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            base.Parameters = new System.Collections.Generic.Dictionary<string, Parameter>
            {
                { ParameterKeys.EmergencyLevelKey, new Parameter<int>(ParameterKeys.EmergencyLevelKey, Strings.LevelDisplayName, ConstantLookup.mb(1) != 0, (ulong)ConstantLookup.mb(11), ConstantLookup.mb(0) != 0) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Percentage } },
                { ParameterKeys.DimmingEnabledKey, new Parameter<bool>(ParameterKeys.DimmingEnabledKey, Strings.DimmingDisplayName, ConstantLookup.mb(1) != 0, (ulong)ConstantLookup.mb(11), ConstantLookup.mb(0) != 0) }
            };
        }

        /// <summary>
        /// Writes the backing field _enabled directly, then sets the level's range and value and
        /// the dimming switch's bounds and value through the typed accessors.
        /// </summary>
        private void SetDefaultValues()
        {
            _enabled = ConstantLookup.mb(1) != 0;
            LevelInArcPower = ConstantLookup.mb(1) != 0;
            EmergencyLevel.Min = ConstantLookup.mb(12);
            EmergencyLevel.Max = ConstantLookup.mb(13);
            EmergencyLevel.Value = ConstantLookup.mb(14);
            DimmingEnabled.Min = ConstantLookup.mb(0) != 0;
            DimmingEnabled.Max = ConstantLookup.mb(1) != 0;
            DimmingEnabled.Value = ConstantLookup.mb(0) != 0;
            HasDimmingOption = ConstantLookup.mb(1) != 0;
        }

        /// <summary>
        /// Each key is resolved through StringLookup on every access, both when the dictionary is
        /// built and whenever an accessor reads from it.
        /// </summary>
        private static class ParameterKeys
        {
            public static string EmergencyLevelKey => StringLookup.ly(28619);

            public static string DimmingEnabledKey => StringLookup.ly(28635);
        }
    }
}
