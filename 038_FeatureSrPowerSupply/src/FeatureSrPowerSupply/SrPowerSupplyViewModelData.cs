/*
 * Holds a power-supply feature's four boolean settings as typed parameters in the base parameter
 * dictionary, next to four Has flags that the property mapper fills from the device. The public
 * constructor builds the dictionary and then applies defaults. The private constructor, used by
 * Clone, builds the dictionary and then copies the flags and base state from the source. Copy
 * accepts only this type, takes its flags, passes values to the base and raises a change
 * notification. Device comparison also accepts only this type and hands off to the base parameter
 * comparison.
 */
namespace FeatureSrPowerSupply
{
    using System.Collections.Generic;
    using static global::Utility.FeatureSet;

    public class SrPowerSupplyViewModelData : global::FeatureGenerics.ViewModel.FeatureViewModel
    {
        public SrPowerSupplyViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            this.InitializeParameterDictionary();
            this.ApplyDefaultValues();
        }

        /// <summary>
        /// Building a new dictionary first means the clone holds its own Parameter instances before
        /// base.Copy runs, instead of entries taken from the source.
        /// </summary>
        private SrPowerSupplyViewModelData(SrPowerSupplyViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            this.InitializeParameterDictionary();

            this.HasCurrentSelect = model.HasCurrentSelect;

            this.HasAutoDisable = model.HasAutoDisable;

            this.HasHeartBeat = model.HasHeartBeat;

            this.HasLastGasp = model.HasLastGasp;

            // This calls the FeatureViewModel implementation directly, not the override below, so
            // there is no type check and no change notification during cloning.
            base.Copy(model);
        }

        public bool HasCurrentSelect { get; set; }

        public bool HasAutoDisable { get; set; }

        public bool HasHeartBeat { get; set; }

        public bool HasLastGasp { get; set; }

        /// <summary>
        /// Each accessor looks the entry up in the current Parameters dictionary on every access
        /// and casts it to Parameter&lt;bool&gt;.
        /// </summary>
        public global::FeatureGenerics.ViewModel.Parameter<bool> CurrentSelect => (global::FeatureGenerics.ViewModel.Parameter<bool>)this.Parameters[SrPowerSupply.SrPsuCurrentSelect];

        public global::FeatureGenerics.ViewModel.Parameter<bool> AutoDisable => (global::FeatureGenerics.ViewModel.Parameter<bool>)this.Parameters[SrPowerSupply.SrPsuAutoDisable];

        public global::FeatureGenerics.ViewModel.Parameter<bool> HeartBeat => (global::FeatureGenerics.ViewModel.Parameter<bool>)this.Parameters[SrPowerSupply.SrPsuHeartBeat];

        public global::FeatureGenerics.ViewModel.Parameter<bool> LastGasp => (global::FeatureGenerics.ViewModel.Parameter<bool>)this.Parameters[SrPowerSupply.SrPsuLastGasp];

        public override object Clone()
        {
            return new SrPowerSupplyViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(global::FeatureGenerics.ViewModel.FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // A null or differently typed model fails the pattern match and counts as unequal
            // rather than throwing.
            if (!(other is SrPowerSupplyViewModelData featureModel))
            {
                return false;
            }

            return base.EqualsWithParams(featureModel, compareEnable, compareConfiguration);
        }

        public override void Copy(global::FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            // The type check runs before any flag is assigned, so a rejected model leaves this
            // instance unchanged.
            if (!(model is SrPowerSupplyViewModelData featureModel ))
                throw new global::System.ArgumentException(string.Format(global::FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, ResourceStringTable.GetString(28666)));

            this.HasCurrentSelect = featureModel.HasCurrentSelect;

            this.HasAutoDisable = featureModel.HasAutoDisable;

            this.HasHeartBeat = featureModel.HasHeartBeat;

            this.HasLastGasp = featureModel.HasLastGasp;

            // The notification is raised only after both the Has flags and the base state have
            // been copied.
            base.Copy(model);
            this.InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Replaces base.Parameters with a new dictionary keyed by the SrPowerSupply names. All
        /// four entries are Parameter&lt;bool&gt; built with the same arguments except their key
        /// and display string. It is sealed and is called from both constructors.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            base.Parameters = new Dictionary<string, global::FeatureGenerics.ViewModel.Parameter>
            {
                { SrPowerSupply.SrPsuCurrentSelect, new global::FeatureGenerics.ViewModel.Parameter<bool>(SrPowerSupply.SrPsuCurrentSelect, Strings.ph, true, (ulong)ConstantTable.lw(7), false) },
                { SrPowerSupply.SrPsuAutoDisable, new global::FeatureGenerics.ViewModel.Parameter<bool>(SrPowerSupply.SrPsuAutoDisable, Strings.pg, true, (ulong)ConstantTable.lw(7), false) },
                { SrPowerSupply.SrPsuHeartBeat, new global::FeatureGenerics.ViewModel.Parameter<bool>(SrPowerSupply.SrPsuHeartBeat, Strings.pi, true, (ulong)ConstantTable.lw(7), false) },
                { SrPowerSupply.SrPsuLastGasp, new global::FeatureGenerics.ViewModel.Parameter<bool>(SrPowerSupply.SrPsuLastGasp, Strings.pj, true, (ulong)ConstantTable.lw(7), false) }};
        }

        private void ApplyDefaultValues()
        {
            // Defaults are the feature enabled and every setting false. Only the public
            // constructor runs this, so clones keep the source's values.
            this._enabled = true;

            ((global::FeatureGenerics.ViewModel.Parameter<bool>)this.Parameters[SrPowerSupply.SrPsuCurrentSelect]).Value = false;

            ((global::FeatureGenerics.ViewModel.Parameter<bool>)this.Parameters[SrPowerSupply.SrPsuAutoDisable]).Value = false;

            ((global::FeatureGenerics.ViewModel.Parameter<bool>)this.Parameters[SrPowerSupply.SrPsuHeartBeat]).Value = false;

            ((global::FeatureGenerics.ViewModel.Parameter<bool>)this.Parameters[SrPowerSupply.SrPsuLastGasp]).Value = false;

        }
    }
}
