/*
 * Holds the view-model state for an energy-meter feature: thirteen named parameters (twelve
 * unsigned 64-bit readings and one boolean reset flag) kept in the base class's Parameters
 * dictionary, plus a list of EnergyMeterValue entries. The public constructor builds the
 * dictionary and then gives every parameter its range and a zero or false starting value. Typed
 * properties read the entries back by key. Unit setters turn a signed byte unit code into a
 * display string and write it onto the matching parameters, choosing which ones by FeatureVersion.
 * Clone and Copy give the receiving model its own value list instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;
using FeatureGenerics;

namespace FeatureEnergyMeter
{
    public class EnergyMeterViewModelData : FeatureViewModel
    {
        /// <summary>
        /// The order of calls matters: InitializeMinMaxValues looks up entries by key, so it must
        /// run after InitializeParameterDictionary has assigned Parameters.
        /// </summary>
        public EnergyMeterViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) 
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // A new model starts with HasEnabled false. EqualsViewModelFromDevice compares this
            // flag, so it affects equality between models.
            HasEnabled = false;
            InitializeParameterDictionary();
            InitializeMinMaxValues();
        }

        /// <summary>
        /// Used only by Clone. It builds a fresh parameter dictionary for this instance before
        /// base.Copy runs, so the clone starts from Parameter objects created for it rather than
        /// the source's dictionary instance.
        /// </summary>
        private EnergyMeterViewModelData(EnergyMeterViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
            HasActualPowerConsumption = model.HasActualPowerConsumption;
            // Writes the field directly, so no "Values" property-changed notification is raised
            // during construction. The new list is separate from the source's, so adding or
            // removing entries on one model does not change the other.
            _values = new List<EnergyMeterValue>(model.Values);
        }

        #region Parameters

        /// <summary>
        /// The getter hands out the live list, not a copy. Edits made through it change this model
        /// without any notification; only replacing the whole list through the internal setter
        /// raises "Values".
        /// </summary>
        public IList<EnergyMeterValue> Values
        {
            get { return _values; }
            internal set
            {
                _values = value;
                InvokePropertyChanged("Values");
            }
        }

        /// <summary>
        /// A plain flag that is not stored in Parameters, and neither Copy nor the copy constructor
        /// carries it over to the other model.
        /// </summary>
        public bool AutoResetEnergy { get; set; }

        /// <summary>
        /// Each typed accessor looks the entry up in Parameters by key and casts it. If the
        /// dictionary lacks the key, the lookup throws KeyNotFoundException; if the entry has
        /// another type, the cast throws InvalidCastException. The returned object is the one
        /// stored in the dictionary, so setting its Value or Unit changes the model itself.
        /// </summary>
        public Parameter<ulong> Energy
        {
            get { return (Parameter<ulong>)Parameters[ParameterNames.EnergyParameterName]; }
        }

        public Parameter<ulong> EnergyTotal
        {
            get { return (Parameter<ulong>)Parameters[ParameterNames.EnergyTotalParameterName]; }
        }

        /// <summary>
        /// Its unit is set only by InitializeParameterDictionary; no unit setter in this class
        /// touches this parameter.
        /// </summary>
        public Parameter<ulong> ActualPowerConsumption
        {
            get { return (Parameter<ulong>)Parameters[ParameterNames.ActualPowerConsumptionParameterName]; }
        }

        /// <summary>Wh </summary>
        public Parameter<ulong> ActiveEnergyResettableConsumption
        {
            get { return (Parameter<ulong>)Parameters[ParameterNames.ActiveEnergyResettableConsumptionParameterName]; }
        }

        /// <summary>Wh </summary>
        public Parameter<ulong> ActiveEnergyConsumption
        {
            get { return (Parameter<ulong>)Parameters[ParameterNames.ActiveEnergyConsumptionParameterName]; }
        }

        /// <summary>W</summary>
        public Parameter<ulong> ActivePowerConsumption
        {
            get { return (Parameter<ulong>)Parameters[ParameterNames.ActivePowerConsumptionParameterName]; }
        }

        public Parameter<ulong> ApparentEnergyConsumption
        {
            get { return (Parameter<ulong>)Parameters[ParameterNames.ApparentEnergyConsumptionParameterName]; }
        }

        public Parameter<ulong> ApparentEnergyResettableConsumption
        {
            get { return (Parameter<ulong>)Parameters[ParameterNames.ApparentEnergyResettableConsumptionParameterName]; }
        }

        public Parameter<ulong> ApparentPowerConsumption
        {
            get { return (Parameter<ulong>)Parameters[ParameterNames.ApparentPowerConsumptionParameterName]; }
        }

        /// <summary>Wh </summary>
        public Parameter<ulong> ActiveEnergyLoadsideConsumption
        {
            get { return (Parameter<ulong>)Parameters[ParameterNames.ActiveEnergyLoadsideConsumptionParameterName]; }
        }

        /// <summary>Wh </summary>
        public Parameter<ulong> ActiveEnergyLoadsideResettableConsumption
        {
            get { return (Parameter<ulong>)Parameters[ParameterNames.ActiveEnergyLoadsideResettableConsumptionParameterName]; }
        }

        /// <summary>W</summary>
        public Parameter<ulong> ActivePowerLoadsideConsumption
        {
            get { return (Parameter<ulong>)Parameters[ParameterNames.ActivePowerLoadsideConsumptionParameterName]; }
        }

        /// <summary>
        /// Ranges from false to true and starts at false, as set in InitializeMinMaxValues. Unlike
        /// the other twelve, it has no Unit.
        /// </summary>
        public Parameter<bool> ResetEnabled
        {
            get { return (Parameter<bool>)Parameters[ParameterNames.ResetEnabledParameterName]; }
        } 

        /// <summary>
        /// Set to false by InitializeMinMaxValues and carried over by both Copy and the copy
        /// constructor; it is not part of the Parameters dictionary.
        /// </summary>
        public bool HasActualPowerConsumption { get; set; }

        #endregion

        /// <summary>
        /// ToList builds a new list, so callers can add to or remove from the result without
        /// affecting Values.
        /// </summary>
        public List<EnergyMeterValue> GetValues()
        {
            return Values.ToList();
        }

        /// <summary>
        /// Updates only Energy. For example, code 2 sets Energy.Unit to the kilowatt-hour string.
        /// </summary>
        public void SetEnergyConsumedUnit(sbyte energyConsumedUnit)
        {
            Energy.Unit = ParseEnergyConsumedUnit(energyConsumedUnit);
        }

        /// <summary>
        /// FeatureVersion 3 is the boundary. From version 3 on, the unit goes to the three
        /// non-resettable energy parameters: active, apparent and active loadside. Below version 3,
        /// only ActiveEnergyResettableConsumption receives it and the other three keep their
        /// current units.
        /// </summary>
        public void SetUnitForEnergy(sbyte energyConsumedUnit)
        {
            string unit = this.ParseEnergyConsumedUnit(energyConsumedUnit);
            if (FeatureVersion >= 3)
            {
                ActiveEnergyConsumption.Unit = unit;
                ApparentEnergyConsumption.Unit = unit;
                ActiveEnergyLoadsideConsumption.Unit = unit;
            }
            else
            {
                ActiveEnergyResettableConsumption.Unit = unit;
            }
        }

        /// <summary>
        /// Applies to every FeatureVersion and updates the three power parameters with one shared
        /// string. For example, code 5 gives each of them the terawatt string.
        /// ActualPowerConsumption is left unchanged.
        /// </summary>
        public void SetUnitForPower(sbyte energyConsumedUnit)
        {
            string unit = this.ParseUnitForPower(energyConsumedUnit);
            ActivePowerConsumption.Unit = unit;
            ApparentPowerConsumption.Unit = unit;
            ActivePowerLoadsideConsumption.Unit = unit;
        }

        /// <summary>
        /// Updates only EnergyTotal; any code outside 2 to 7 resets it to the watt-hour string.
        /// </summary>
        public void SetEnergyConsumedTotalUnit(sbyte energyConsumedUnit)
        {
            EnergyTotal.Unit = ParseEnergyConsumedUnit(energyConsumedUnit);
        }

        /// <summary>
        /// Each getter returns the parameter's current Unit. That is the default from
        /// InitializeParameterDictionary until one of the Set methods has changed it.
        /// </summary>
        public string GetEnergyConsumedUnit()
        {
            return Energy.Unit;
        }

        public string GetEnergyConsumedTotalUnit()
        {
            return EnergyTotal.Unit;          
        }

        /// <summary>
        /// Same version boundary as SetUnitForEnergy. From version 3 on, the three resettable
        /// energy parameters get the unit; below version 3, only ActiveEnergyConsumption does.
        /// </summary>
        public void SetUnitForEnergyResettable(sbyte energyConsumedUnit)
        {
            string unit = this.ParseEnergyConsumedUnit(energyConsumedUnit);
            if (FeatureVersion >= 3)
            {
                ActiveEnergyResettableConsumption.Unit = unit;
                ApparentEnergyResettableConsumption.Unit = unit;
                ActiveEnergyLoadsideResettableConsumption.Unit = unit;
            }
            else
            {
                ActiveEnergyConsumption.Unit = unit;
            }
        }

        /// <summary>
        /// These getters only read Unit and never parse or convert, so they report whatever string
        /// the last setter wrote.
        /// </summary>
        public string GetActiveEnergyResettableUnit()
        {
            return ActiveEnergyResettableConsumption.Unit;
        }

        public string GetActiveEnergyUnit()
        {
            return ActiveEnergyConsumption.Unit;
        }

        public string GetActivePowerUnit()
        {
            return ActivePowerConsumption.Unit;
        }

        public string GetApparentEnergyUnit()
        {
            return ApparentEnergyConsumption.Unit;
        }

        public string GetApparentEnergyResettableUnit()
        {
            return ApparentEnergyResettableConsumption.Unit;
        }

        public string GetApparentPowerUnit()
        {
            return ApparentPowerConsumption.Unit;
        }

        public string GetActiveEnergyLoadsideUnit()
        {
            return ActiveEnergyLoadsideConsumption.Unit;
        }

        public string GetActiveEnergyLoadsideResettableUnit()
        {
            return ActiveEnergyLoadsideResettableConsumption.Unit;
        }

        public string GetActivePowerLoadsideUnit()
        {
            return ActivePowerLoadsideConsumption.Unit;
        }

        /// <summary>
        /// Goes through the private copy constructor. The result is typed as object, so callers
        /// cast it back to EnergyMeterViewModelData.
        /// </summary>
        public override object Clone()
        {
            return new EnergyMeterViewModelData(this);
        }

        /// <summary>
        /// Returns true only when other is an EnergyMeterViewModelData (null or any other type
        /// gives false) and HasEnabled and FeatureVersion match. Parameter values, units, Values
        /// and both bool arguments are not consulted, so two version-3 models with different Energy
        /// readings compare equal.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            EnergyMeterViewModelData model = other as EnergyMeterViewModelData;
            return model != null && HasEnabled == model.HasEnabled && FeatureVersion == model.FeatureVersion;
        }

        public override void Copy(FeatureViewModel model)
        {
            // The as cast yields null both for a null argument and for a different view-model
            // type, so both cases end in the ArgumentException.
            EnergyMeterViewModelData energyMeterModel = model as EnergyMeterViewModelData;

            if (energyMeterModel == null)
            {
                // Thrown before anything is assigned, so a failed call leaves this model
                // unchanged.
                throw new ArgumentException();
            }

            base.Copy(model);
            HasActualPowerConsumption = energyMeterModel.HasActualPowerConsumption;
            // Goes through the setter, unlike the copy constructor, so a "Values" notification is
            // raised. The list is a new instance, so later edits to the source's list do not reach
            // this model.
            Values = new List<EnergyMeterValue>(energyMeterModel.Values);
            // Runs only after base state, HasActualPowerConsumption and Values have all been
            // assigned, so the change is announced on a model that already holds the copied state.
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// The constructors call this method, and sealed stops derived classes from overriding it.
        /// A constructor call therefore cannot land in a subclass override before that subclass is
        /// set up. Each call builds new Parameter objects, which discards any earlier values and
        /// units. Dictionary.Add throws on a duplicate key, so every name in ParameterNames must be
        /// distinct.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            var parameters = new Dictionary<string, Parameter>();
            // Energy-type parameters default to the watt-hour string and power-type ones to the
            // watt string. These defaults hold until a SetUnit method replaces them.
            parameters.Add(
                ParameterNames.EnergyParameterName,
                new Parameter<ulong>(
                    ParameterNames.EnergyParameterName,
                    Strings.LocalizedMessage11,
                    true,
                    4,
                    false)
                {
                    Unit = FeatureGenericStrings.ViewModel_WattsPerHour
                });

            parameters.Add(
                ParameterNames.EnergyTotalParameterName,
                new Parameter<ulong>(
                    ParameterNames.EnergyTotalParameterName,
                    Strings.LocalizedMessage12,
                    true,
                    4, 
                    false)
                {
                    Unit = FeatureGenericStrings.ViewModel_WattsPerHour
                });

            parameters.Add(
                ParameterNames.ActualPowerConsumptionParameterName,
                new Parameter<ulong>(
                    ParameterNames.ActualPowerConsumptionParameterName,
                    Strings.LocalizedMessage07,
                    true,
                    4,
                    false)
                {
                    Unit = FeatureGenericStrings.ViewModel_WattsPerHour
                });

            parameters.Add(
                ParameterNames.ActiveEnergyConsumptionParameterName,
                new Parameter<ulong>(
                    ParameterNames.ActiveEnergyConsumptionParameterName,
                    Strings.LocalizedMessage03,
                    true,
                    4,
                    false)
                {
                    Unit = FeatureGenericStrings.ViewModel_WattsPerHour
                });

            parameters.Add(
                ParameterNames.ActiveEnergyResettableConsumptionParameterName,
                new Parameter<ulong>(
                    ParameterNames.ActiveEnergyResettableConsumptionParameterName,
                    Strings.LocalizedMessage04,
                    true,
                    4,
                    false)
                {
                    Unit = FeatureGenericStrings.ViewModel_WattsPerHour
                });

            parameters.Add(
                ParameterNames.ActivePowerConsumptionParameterName,
                new Parameter<ulong>(
                    ParameterNames.ActivePowerConsumptionParameterName,
                    Strings.LocalizedMessage06,
                    true,
                    4,
                    false)
                {
                    Unit = FeatureGenericStrings.ViewModel_Watts
                });

            parameters.Add(
                ParameterNames.ApparentEnergyConsumptionParameterName,
                new Parameter<ulong>(
                    ParameterNames.ApparentEnergyConsumptionParameterName,
                    Strings.LocalizedMessage08,
                    true,
                    4,
                    false)
                {
                    Unit = FeatureGenericStrings.ViewModel_WattsPerHour
                });

            parameters.Add(
                ParameterNames.ApparentEnergyResettableConsumptionParameterName,
                new Parameter<ulong>(
                    ParameterNames.ApparentEnergyResettableConsumptionParameterName,
                    Strings.LocalizedMessage09,
                    true,
                    4,
                    false)
                {
                    Unit = FeatureGenericStrings.ViewModel_WattsPerHour
                });

            parameters.Add(
                ParameterNames.ApparentPowerConsumptionParameterName,
                new Parameter<ulong>(
                    ParameterNames.ApparentPowerConsumptionParameterName,
                    Strings.LocalizedMessage10,
                    true,
                    4,
                    false)
                {
                    Unit = FeatureGenericStrings.ViewModel_Watts
                });

            parameters.Add(
                ParameterNames.ActiveEnergyLoadsideConsumptionParameterName,
                new Parameter<ulong>(
                    ParameterNames.ActiveEnergyLoadsideConsumptionParameterName,
                    Strings.LocalizedMessage01,
                    true,
                    4,
                    false)
                {
                    Unit = FeatureGenericStrings.ViewModel_WattsPerHour
                });

            parameters.Add(
                ParameterNames.ActiveEnergyLoadsideResettableConsumptionParameterName,
                new Parameter<ulong>(
                    ParameterNames.ActiveEnergyLoadsideResettableConsumptionParameterName,
                    Strings.LocalizedMessage02,
                    true,
                    4,
                    false)
                {
                    Unit = FeatureGenericStrings.ViewModel_WattsPerHour
                });

            parameters.Add(
                ParameterNames.ActivePowerLoadsideConsumptionParameterName,
                new Parameter<ulong>(
                    ParameterNames.ActivePowerLoadsideConsumptionParameterName,
                    Strings.LocalizedMessage05,
                    true,
                    4,
                    false)
                {
                    Unit = FeatureGenericStrings.ViewModel_Watts
                });

            // The only boolean entry; it has no Unit, and InitializeMinMaxValues sets its range.
            parameters.Add(
                ParameterNames.ResetEnabledParameterName,
                new Parameter<bool>(
                    ParameterNames.ResetEnabledParameterName,
                    Strings.LocalizedMessage13,
                    true,
                    4,
                    false));

            // The dictionary is assigned only after it is complete, so Parameters never points to
            // a partly filled set.
            Parameters = parameters;
        }

        /// <summary>
        /// Gives each of the twelve ulong parameters a range from 0 to UInt64.MaxValue with a
        /// starting value of 0, and gives ResetEnabled a range from false to true, starting at
        /// false. Only the public constructor calls it; it depends on the dictionary built by
        /// InitializeParameterDictionary.
        /// </summary>
        private void InitializeMinMaxValues()
        {
            ((Parameter<ulong>)Parameters[ParameterNames.EnergyTotalParameterName]).Min = 0;
            ((Parameter<ulong>)Parameters[ParameterNames.EnergyTotalParameterName]).Value = 0;
            ((Parameter<ulong>)Parameters[ParameterNames.EnergyTotalParameterName]).Max = UInt64.MaxValue;

            ((Parameter<ulong>)Parameters[ParameterNames.EnergyParameterName]).Min = 0;
            ((Parameter<ulong>)Parameters[ParameterNames.EnergyParameterName]).Value = 0;
            ((Parameter<ulong>)Parameters[ParameterNames.EnergyParameterName]).Max = UInt64.MaxValue;

            ((Parameter<ulong>)Parameters[ParameterNames.ActualPowerConsumptionParameterName]).Min = 0;
            ((Parameter<ulong>)Parameters[ParameterNames.ActualPowerConsumptionParameterName]).Value = 0;
            ((Parameter<ulong>)Parameters[ParameterNames.ActualPowerConsumptionParameterName]).Max = UInt64.MaxValue;

            ((Parameter<ulong>)Parameters[ParameterNames.ActiveEnergyConsumptionParameterName]).Min = 0;
            ((Parameter<ulong>)Parameters[ParameterNames.ActiveEnergyConsumptionParameterName]).Value = 0;
            ((Parameter<ulong>)Parameters[ParameterNames.ActiveEnergyConsumptionParameterName]).Max = UInt64.MaxValue;

            ((Parameter<ulong>)Parameters[ParameterNames.ActiveEnergyResettableConsumptionParameterName]).Min = 0;
            ((Parameter<ulong>)Parameters[ParameterNames.ActiveEnergyResettableConsumptionParameterName]).Value = 0;
            ((Parameter<ulong>)Parameters[ParameterNames.ActiveEnergyResettableConsumptionParameterName]).Max = UInt64.MaxValue;

            ((Parameter<ulong>)Parameters[ParameterNames.ActivePowerConsumptionParameterName]).Min = 0;
            ((Parameter<ulong>)Parameters[ParameterNames.ActivePowerConsumptionParameterName]).Value = 0;
            ((Parameter<ulong>)Parameters[ParameterNames.ActivePowerConsumptionParameterName]).Max = UInt64.MaxValue;

            ((Parameter<ulong>)Parameters[ParameterNames.ApparentEnergyConsumptionParameterName]).Min = 0;
            ((Parameter<ulong>)Parameters[ParameterNames.ApparentEnergyConsumptionParameterName]).Value = 0;
            ((Parameter<ulong>)Parameters[ParameterNames.ApparentEnergyConsumptionParameterName]).Max = UInt64.MaxValue;

            ((Parameter<ulong>)Parameters[ParameterNames.ApparentEnergyResettableConsumptionParameterName]).Min = 0;
            ((Parameter<ulong>)Parameters[ParameterNames.ApparentEnergyResettableConsumptionParameterName]).Value = 0;
            ((Parameter<ulong>)Parameters[ParameterNames.ApparentEnergyResettableConsumptionParameterName]).Max = UInt64.MaxValue;

            ((Parameter<ulong>)Parameters[ParameterNames.ApparentPowerConsumptionParameterName]).Min = 0;
            ((Parameter<ulong>)Parameters[ParameterNames.ApparentPowerConsumptionParameterName]).Value = 0;
            ((Parameter<ulong>)Parameters[ParameterNames.ApparentPowerConsumptionParameterName]).Max = UInt64.MaxValue;

            ((Parameter<ulong>)Parameters[ParameterNames.ActiveEnergyLoadsideConsumptionParameterName]).Min = 0;
            ((Parameter<ulong>)Parameters[ParameterNames.ActiveEnergyLoadsideConsumptionParameterName]).Value = 0;
            ((Parameter<ulong>)Parameters[ParameterNames.ActiveEnergyLoadsideConsumptionParameterName]).Max = UInt64.MaxValue;

            ((Parameter<ulong>)Parameters[ParameterNames.ActiveEnergyLoadsideResettableConsumptionParameterName]).Min = 0;
            ((Parameter<ulong>)Parameters[ParameterNames.ActiveEnergyLoadsideResettableConsumptionParameterName]).Value = 0;
            ((Parameter<ulong>)Parameters[ParameterNames.ActiveEnergyLoadsideResettableConsumptionParameterName]).Max = UInt64.MaxValue;

            ((Parameter<ulong>)Parameters[ParameterNames.ActivePowerLoadsideConsumptionParameterName]).Min = 0;
            ((Parameter<ulong>)Parameters[ParameterNames.ActivePowerLoadsideConsumptionParameterName]).Value = 0;
            ((Parameter<ulong>)Parameters[ParameterNames.ActivePowerLoadsideConsumptionParameterName]).Max = UInt64.MaxValue;

            ((Parameter<bool>)Parameters[ParameterNames.ResetEnabledParameterName]).Min = false;
            ((Parameter<bool>)Parameters[ParameterNames.ResetEnabledParameterName]).Max = true;
            ((Parameter<bool>)Parameters[ParameterNames.ResetEnabledParameterName]).Value = false;

            // Resets the plain flag alongside the parameters, so a new model reports no actual
            // power consumption until told otherwise.
            HasActualPowerConsumption = false;
        }

        /// <summary>
        /// Maps a signed byte code to an energy unit string. Codes 2 through 7 select kilo up to
        /// exa watt-hours; every other value, including 0, 1, negatives and anything above 7, falls
        /// back to watt-hours. For example, 3 gives the megawatt-hour string and -1 gives the
        /// watt-hour string.
        /// </summary>
        private string ParseEnergyConsumedUnit(sbyte energyConsumedUnit)
        {
            switch (energyConsumedUnit)
            {
                case 2:
                    return FeatureGenericStrings.ViewModel_KiloWattsPerHour;
                case 3:
                    return FeatureGenericStrings.ViewModel_MegaWattsPerHour;
                case 4:
                    return FeatureGenericStrings.ViewModel_GigaWattsPerHour;
                case 5:
                    return FeatureGenericStrings.ViewModel_TeraWattsPerHour;
                case 6:
                    return FeatureGenericStrings.ViewModel_PetaWattsPerHour;
                case 7:
                    return FeatureGenericStrings.ViewModel_ExaWattsPerHour;
                default:
                    return FeatureGenericStrings.ViewModel_WattsPerHour;
            }
        }

        /// <summary>
        /// Uses the same code scale as ParseEnergyConsumedUnit but returns power strings. For
        /// example, 4 gives the gigawatt string, and any code outside 2 to 7 gives plain watts.
        /// </summary>
        private string ParseUnitForPower(sbyte energyConsumedUnit)
        {
            switch (energyConsumedUnit)
            {
                case 2:
                    return FeatureGenericStrings.ViewModel_KiloWatts;
                case 3:
                    return FeatureGenericStrings.ViewModel_MegaWatts;
                case 4:
                    return FeatureGenericStrings.ViewModel_GigaWatts;
                case 5:
                    return FeatureGenericStrings.ViewModel_TeraWatts;
                case 6:
                    return FeatureGenericStrings.ViewModel_PetaWatts;
                case 7:
                    return FeatureGenericStrings.ViewModel_ExaWatts;
                default:
                    return FeatureGenericStrings.ViewModel_Watts;
            }
        }

        /// <summary>
        /// Starts as an empty list, so Values and GetValues see no null on a new instance unless
        /// the internal setter later assigns one.
        /// </summary>
        private IList<EnergyMeterValue> _values = new List<EnergyMeterValue>();

        /// <summary>
        /// Helper class that provides parameter name constants.
        /// </summary>
        private static class ParameterNames
        {
            /// <summary>
            /// Each property returns a fixed string. These strings are the dictionary keys used by
            /// InitializeParameterDictionary, InitializeMinMaxValues and the typed accessors, so
            /// changing one here changes it everywhere in this class at once.
            /// </summary>
            public static string EnergyTotalParameterName { get { return "EnergyTotal"; } }

            public static string EnergyParameterName { get { return "Energy"; } }

            public static string ActualPowerConsumptionParameterName { get { return "ActualPowerConsumption"; } }

            public static string ActiveEnergyResettableConsumptionParameterName { get { return "ActiveEnergyResettableConsumption"; } }

            public static string ActiveEnergyConsumptionParameterName { get { return "ActiveEnergyConsumption"; } }

            public static string ActivePowerConsumptionParameterName { get { return "ActivePowerConsumption"; } }

            public static string ApparentEnergyConsumptionParameterName { get { return "ApparentEnergyConsumption"; } }

            public static string ApparentEnergyResettableConsumptionParameterName { get { return "ApparentEnergyResettableConsumption"; } }

            public static string ApparentPowerConsumptionParameterName { get { return "ApparentPowerConsumption"; } }

            public static string ActiveEnergyLoadsideConsumptionParameterName { get { return "ActiveEnergyLoadsideConsumption"; } }

            public static string ActiveEnergyLoadsideResettableConsumptionParameterName { get { return "ActiveEnergyLoadsideResettableConsumption"; } }

            public static string ActivePowerLoadsideConsumptionParameterName { get { return "ActivePowerLoadsideConsumption"; } }

            public static string ResetEnabledParameterName { get { return "ResetEnabled"; } }
        }
    }
}
