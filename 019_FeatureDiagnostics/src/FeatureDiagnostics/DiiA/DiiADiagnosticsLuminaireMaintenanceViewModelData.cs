/*
 * Holds three luminaire maintenance parameters (a byte rated life, a signed temperature and an
 * unsigned start count) in the Parameters dictionary, keyed by feature-set names, with typed
 * accessors over it. The public constructor builds the dictionary and then sets ranges and
 * defaults. The clone constructor builds a fresh dictionary and takes its values from the source
 * through the base copy. Copy and EqualsViewModelFromDevice accept only this type.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;
using static Utility.FeatureSet;

namespace FeatureDiagnostics.DiiA
{
    public class DiiADiagnosticsLuminaireMaintenanceViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Scale factors exposed to callers; nothing in this class multiplies parameter values by
        /// them.
        /// </summary>
        private const int RATED_MEDIAN_USEFUL_LIFE_OF_LUMINAIRE_MULTIPLY_FACTOR = 1000;
        private const int RATED_MEDIAN_USEFUL_LIGHT_SOURCE_STARTS_MULTIPLY_FACTOR = 100;

        protected DiiADiagnosticsLuminaireMaintenanceViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            :base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = false;
            // The dictionary must exist before InitializeDefaults runs, because that method
            // indexes it by key and would throw on a missing entry.
            InitializeParameterDictionary();
            InitializeDefaults();
        }
        
        /// <summary>
        /// Skips InitializeDefaults because the base copy then supplies the source's values; it
        /// calls base.Copy directly, so no type check runs and no change event is raised.
        /// </summary>
        private DiiADiagnosticsLuminaireMaintenanceViewModelData(DiiADiagnosticsLuminaireMaintenanceViewModelData model)
            :base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public int RatedMedianUsefulLifeOfLuminaireMultiplyFactor
        {
            get { return RATED_MEDIAN_USEFUL_LIFE_OF_LUMINAIRE_MULTIPLY_FACTOR; }
        }

        public int RatedMedianUsefulLightSourceStartsMultiplyFactor
        {
            get { return RATED_MEDIAN_USEFUL_LIGHT_SOURCE_STARTS_MULTIPLY_FACTOR; }
        }

        /// <summary>
        /// Each accessor casts to the element type used in InitializeParameterDictionary. If one
        /// side changes without the other, the cast throws InvalidCastException.
        /// </summary>
        public Parameter<byte> RatedMedianUsefulLifeOfLuminaire
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire]; }
        }

        public Parameter<short> InternalControlGearReferenceTemperature
        {
            get { return (Parameter<short>)Parameters[FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature]; }
        }

        public Parameter<ushort> RatedMedianUsefulLightSourceStarts
        {
            get { return (Parameter<ushort>)Parameters[FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts]; }
        }

        public override object Clone()
        {
            return new DiiADiagnosticsLuminaireMaintenanceViewModelData(this);
        }

        public override void Copy(FeatureViewModel model)
        {
            // The as cast yields null both for a null argument and for any other view model type,
            // so both are rejected before anything is copied.
            var diiaModel = model as DiiADiagnosticsLuminaireMaintenanceViewModelData;

            if (diiaModel == null)
            {
                throw new ArgumentException("Trying to copy from something that is not a DiiADiagnosticsLuminaireMaintenanceViewModelData");
            }

            base.Copy(model);
            InvokeViewModelChanged(true);
        }
        
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var diiaModel = other as DiiADiagnosticsLuminaireMaintenanceViewModelData;

            // A null or differently typed model counts as unequal instead of throwing, unlike
            // Copy.
            if (diiaModel == null)
                return false;

            return EqualsWithParams(diiaModel, compareEnable, compareConfiguration);
        }
        
        /// <summary>
        /// Sealed, so the constructors' calls to it cannot reach a subclass override.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // A new dictionary is swapped in whole, so each call drops earlier parameter objects
            // and their values. All three entries carry the same get, set and enable capability
            // flags.
            var lstParams = new Dictionary<string, Parameter>();

            // Only the first two parameters get a display unit; the start count has none.
            lstParams.Add(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire, new Parameter<byte>(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire, Strings.LocalizedText3, false, (ulong)FeatureCapabilities.Getable | (ulong)FeatureCapabilities.Setable | (ulong)FeatureCapabilities.Enableable) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Hours });
            lstParams.Add(FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature, new Parameter<short>(FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature, Strings.LocalizedText2, false, (ulong)FeatureCapabilities.Getable | (ulong)FeatureCapabilities.Setable | (ulong)FeatureCapabilities.Enableable) { Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Degrees });
            lstParams.Add(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts, new Parameter<ushort>(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts, Strings.LocalizedText4, false, (ulong)FeatureCapabilities.Getable | (ulong)FeatureCapabilities.Setable | (ulong)FeatureCapabilities.Enableable));

            Parameters = lstParams;
        }

        /// <summary>
        /// Sets each parameter's range and puts its value at the range maximum: the byte runs 0 to
        /// 88, the signed short -110 to 147 and the unsigned short 0 to 70, in decimal. Being
        /// public, it can be called again to reset values without rebuilding the dictionary.
        /// </summary>
        public void InitializeDefaults()
        {
            ((Parameter<byte>)Parameters[FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire]).Min = (byte)0;
            ((Parameter<byte>)Parameters[FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire]).Max = (byte)0x58;
            ((Parameter<byte>)Parameters[FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire]).Value = (byte)0x58;
            ((Parameter<short>)Parameters[FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature]).Min = (short)-0x6E;
            ((Parameter<short>)Parameters[FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature]).Max = (short)0x93;
            ((Parameter<short>)Parameters[FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature]).Value = (short)0x93;
            ((Parameter<ushort>)Parameters[FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts]).Min = (ushort)0;
            ((Parameter<ushort>)Parameters[FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts]).Max = (ushort)0x46;
            ((Parameter<ushort>)Parameters[FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts]).Value = (ushort)0x46;
        }
    }
}
