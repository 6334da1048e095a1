/*
 * Defines the view model for the minimum dim level 1-10V feature. It stores its settings as typed
 * Parameter objects in the Parameters dictionary, keyed by string ids from ParameterIds, and
 * exposes them through casting accessors. Alongside these sit plain flag properties and two lookup
 * tables that map byte codes to display labels. The public constructor builds the dictionary, sets
 * each parameter's Min, Max and Value, and attaches the validate and correct delegates. Clone and
 * Copy carry the same state between instances, and the GetSelected methods turn the current byte
 * values into labels through the lookup tables.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Validator;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureMinDimLevel1To10V
{
    /// <summary>
    /// Represents The View Model Data of the Feature MinDimLevel1To10V, which is used by the User Interface to display or the server layer to process Feature Data.
    /// </summary>
    public class MinDimLevel1To10VViewModelData : FeatureViewModel
    {
        /// <summary>
        /// InitializeParameterDictionary has to run before anything else here, because every
        /// accessor below casts an entry out of Parameters and would look up keys that were not yet
        /// added. The EnabledDimOffThreshold parameter has no typed accessor, so its Min, Max and
        /// Value are set by casting the dictionary entry directly.
        /// </summary>
        public MinDimLevel1To10VViewModelData(
                    string featureId,
                    string readableName,
                    int featureVersion = 1,
                    int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();

            // Min and Value both come from ConstantResolver.Resolve(9), so LightLevel starts at
            // its lower bound. MinDimCurrentLevel follows the same pattern.
            LightLevel.Min = ConstantResolver.Resolve(9);
            LightLevel.Max = ConstantResolver.Resolve(17);
           
            LightLevel.Value = ConstantResolver.Resolve(9);

            MinDimCurrentLevel.Min = ConstantResolver.Resolve(9);
            MinDimCurrentLevel.Max = ConstantResolver.Resolve(17);
            MinDimCurrentLevel.Value = ConstantResolver.Resolve(9);
            
            // Resolve(9) and Resolve(11) are both keys of CurveSelectionDefaults. A fresh instance
            // therefore starts on an entry of AvailableCurves, and GetSelectedCurve finds a label
            // for it.
            CurveSelection.Min = (byte)ConstantResolver.Resolve(9);
            CurveSelection.Max = (byte)ConstantResolver.Resolve(11);
            CurveSelection.Value = (byte)ConstantResolver.Resolve(9);

            // Boolean bounds are derived by comparing a resolved integer with zero, so Min, Max
            // and Value each become true or false.
            EnabledDimToOff.Min = ConstantResolver.Resolve(9) != 0;
            EnabledDimToOff.Max = ConstantResolver.Resolve(7) != 0;
            EnabledDimToOff.Value = ConstantResolver.Resolve(9) != 0;

            // The FadeTimeDefaults getter builds a new dictionary on every call, so it is fetched
            // once here and reused for both Min and Max.
            var validFadeTimeSettings = MinDimLevel1To10VViewModelDefaults.FadeTimeDefaults;

            // The fade range spans the smallest and largest byte keys of the table. Keys.Min and
            // Keys.Max would throw on an empty dictionary, but the table always has five entries.
            var fadeTimedMin = validFadeTimeSettings.Keys.Min();
            var fadeTimedMax = validFadeTimeSettings.Keys.Max();
            FadeOnTime.Min = fadeTimedMin;
            FadeOnTime.Max = fadeTimedMax;
            // The on and off fade times start on different defaults, Resolve(9) and Resolve(10).
            // Both values are keys of FadeTimeDefaults, so either one resolves to a label in
            // AvailableFadeTimes.
            FadeOnTime.Value = (byte)ConstantResolver.Resolve(9);

            FadeOffTime.Min = fadeTimedMin;
            FadeOffTime.Max = fadeTimedMax;
            FadeOffTime.Value = (byte)ConstantResolver.Resolve(10);

            EnabledFastFade.Min = ConstantResolver.Resolve(9) != 0;
            EnabledFastFade.Max = ConstantResolver.Resolve(7) != 0;
            EnabledFastFade.Value = ConstantResolver.Resolve(9) != 0;

            ((Parameter<bool>)Parameters[ParameterIds.EnabledDimOffThresholdId]).Min = ConstantResolver.Resolve(9) != 0;
            ((Parameter<bool>)Parameters[ParameterIds.EnabledDimOffThresholdId]).Max = ConstantResolver.Resolve(7) != 0;
            ((Parameter<bool>)Parameters[ParameterIds.EnabledDimOffThresholdId]).Value = ConstantResolver.Resolve(9) != 0;

            // Unlike the other Has flags, HasMinDimCurrentLevel is an int, and it takes the
            // resolved value without comparing it to zero.
            HasMinDimCurrentLevel = ConstantResolver.Resolve(9);
            EnableMinDimCurrentLevel.Min = ConstantResolver.Resolve(9);
            EnableMinDimCurrentLevel.Max = ConstantResolver.Resolve(7);
            EnableMinDimCurrentLevel.Value = ConstantResolver.Resolve(9);

            HasEnabled = ConstantResolver.Resolve(9) != 0;
            HasFastFade = ConstantResolver.Resolve(9) != 0;
            HasDimToOff = ConstantResolver.Resolve(9) != 0;
            HasFadeOnFadeOff = ConstantResolver.Resolve(9) != 0;
            HasDimOffEnabled = ConstantResolver.Resolve(9) != 0;
            HasDimOffThreshold = ConstantResolver.Resolve(9) != 0;

            // Each assignment gets its own fresh dictionary from the defaults getters, so changes
            // to one instance's tables do not reach another instance.
            AvailableCurves = MinDimLevel1To10VViewModelDefaults.CurveSelectionDefaults;
            AvailableFadeTimes = MinDimLevel1To10VViewModelDefaults.FadeTimeDefaults;
            // Validation and correction are handed to static methods of
            // MinDimLevel1To10VValidateCorrect through the base class delegates. The copy
            // constructor assigns the same pair.
            this.ValidateModelDelegate = MinDimLevel1To10VValidateCorrect.ValidateModel;
            this.CorrectModelDelegate = MinDimLevel1To10VValidateCorrect.CorrectViewModel;

        }

        /// <summary>
        /// Backs Clone. It builds a new instance with the source's identity values and then copies
        /// the source's state into it.
        /// </summary>
        private MinDimLevel1To10VViewModelData(MinDimLevel1To10VViewModelData model)
                    : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            // The base Copy is called directly, so the override's InvokeViewModelChanged call does
            // not run during construction. The lines below copy the derived properties themselves.
            base.Copy(model);

            OriginalMinDimLevel = model.OriginalMinDimLevel;
            // The tables are copied into new dictionaries so the clone and the source do not share
            // mutable instances. Keys and string labels are copied as they are.
            AvailableCurves = new Dictionary<byte, string>(model.AvailableCurves);
            AvailableFadeTimes = new Dictionary<byte, string>(model.AvailableFadeTimes);
            HasCurveSelection = model.HasCurveSelection;
            HasDimToOff = model.HasDimToOff;
            HasFastFade = model.HasFastFade;
            HasDimOffThreshold = model.HasDimOffThreshold;
            HasFadeOnFadeOff = model.HasFadeOnFadeOff;
            HasDimOffEnabled = model.HasDimOffEnabled;
            EnabledDimtoOffthreshold = model.EnabledDimtoOffthreshold;
            // EnabledFastFade.Value is copied explicitly here, as it is in Copy.
            EnabledFastFade.Value = model.EnabledFastFade.Value;
            HasMinDimCurrentLevel = model.HasMinDimCurrentLevel;

            this.ValidateModelDelegate = MinDimLevel1To10VValidateCorrect.ValidateModel;
            this.CorrectModelDelegate = MinDimLevel1To10VValidateCorrect.CorrectViewModel;
        }


    /// <summary>
    /// HasCurveSelection
    /// </summary>
    public bool HasCurveSelection { get; set; }

        /// <summary>
        /// OriginalMinDimLevel
        /// </summary>
        public int OriginalMinDimLevel { get; set; }

        /// <summary>
        /// HasDimToOff
        /// </summary>
        public bool HasDimToOff { get; set; }

        /// <summary>
        /// HasFastFade
        /// </summary>
        public bool HasFastFade { get; set; }

        /// <summary>
        /// HasDimOffThreshold
        /// </summary>
        public bool HasDimOffThreshold { get; set; }

        /// <summary>
        /// HasFadeOnFadeOff
        /// </summary>
        public bool HasFadeOnFadeOff{ get; set; }

        /// <summary>
        /// HasDimOffEnabled
        /// </summary>
        public bool HasDimOffEnabled { get; set; }

        /// <summary>
        /// HasMinDimCurrentLevel
        /// </summary>
        public int HasMinDimCurrentLevel { get; set; }

        /// <summary>
        /// MinimumMinDimCurrentLevel
        /// </summary>
        public int MinimumMinDimCurrentLevel { get; set; }

        /// <summary>
        /// MaximumMinDimCurrentLevel
        /// </summary>
        public int MaximumMinDimCurrentLevel { get; set; }

        /// <summary>
        /// DefaultMinDimCurrentLevel
        /// </summary>
        public int DefaultMinDimCurrentLevel { get; set; }


        /// <summary>
        /// Access the Parameter EnableMinDimCurrentLevel.
        /// </summary>
        public Parameter<int> EnableMinDimCurrentLevel
        {
            get
            {
                // Hard cast of the dictionary entry. The entry is created as a Parameter<int> in
                // InitializeParameterDictionary, and the other accessors rely on the same pairing
                // of id and type.
                return (Parameter<int>)Parameters[ParameterIds.EnableMinDimCurrentLevelId];
            }
        }

        /// <summary>
        /// Access the Parameter LightLevel.
        /// </summary>
        public Parameter<int> LightLevel
        {
            get
            {
                return (Parameter<int>)Parameters[ParameterIds.LightLevelId];
            }
        }

        /// <summary>
        /// Access the Parameter MinDimCurrentLevel.
        /// </summary>
        public Parameter<int> MinDimCurrentLevel
        {
            get
            {
                return (Parameter<int>)Parameters[ParameterIds.MinDimCurrentLevelId];
            }
        }

        /// <summary>
        /// Access the Parameter CurveSelection.
        /// </summary>
        public Parameter<byte> CurveSelection
        {
            get
            {
                return (Parameter<byte>)Parameters[ParameterIds.CurveSelectionId];
            }
        }

        /// <summary>
        /// Access the Parameter EnabledDimToOff.
        /// </summary>
        public Parameter<bool> EnabledDimToOff
        {
            get
            {
                return (Parameter<bool>)Parameters[ParameterIds.EnabledDimToOffId];
            }
        }

        /// <summary>
        /// Access the Parameter FadeOnTime.
        /// </summary>
        public Parameter<byte> FadeOnTime
        {
            get
            {
                return (Parameter<byte>)Parameters[ParameterIds.FadeOnTimeId];
            }
        }

        /// <summary>
        /// Access the Parameter FadeOffTime.
        /// </summary>
        public Parameter<byte> FadeOffTime
        {
            get
            {
                return (Parameter<byte>)Parameters[ParameterIds.FadeOffTimeId];
            }
        }

        /// <summary>
        /// Access the Parameter EnabledFastFade.
        /// </summary>
        public Parameter<bool> EnabledFastFade
        {
            get
            {
                return (Parameter<bool>)Parameters[ParameterIds.EnabledFastFadeId];
            }
        }

        /// <summary>
        /// EnabledDimtoOffthreshold
        /// </summary>
        public int EnabledDimtoOffthreshold { get; set; }

        /// <summary>
        /// AvailableCurves
        /// </summary>
        public Dictionary<byte, string> AvailableCurves { get; set; }

        /// <summary>
        /// AvailableFadeTimes
        /// </summary>
        public Dictionary<byte, string> AvailableFadeTimes { get; set; }

        /// <summary>
        /// Clone the feature view model. 
        /// </summary>
        /// <returns>A clone of MinDimLevel1To10VViewModelData</returns>
        public override object Clone() => new MinDimLevel1To10VViewModelData(this);

        /// <summary>
        /// Looks up the current CurveSelection byte in AvailableCurves. If the value has no entry,
        /// for example a byte set outside the table, it returns Strings.MinDimTextSixteen instead
        /// of throwing.
        /// </summary>
        public string GetSelectedCurve()
        {
            if (AvailableCurves.ContainsKey(CurveSelection.Value))
            {
                return AvailableCurves[CurveSelection.Value];
            }
            else
            {
                return Strings.MinDimTextSixteen;
            }
        }

        /// <summary>
        /// Same lookup for FadeOnTime in AvailableFadeTimes. Unknown codes fall back to
        /// Strings.MinDimTextSeventeen, which GetSelectedFadeOffTime also uses.
        /// </summary>
        public string GetSelectedFadeOnTime()
        {
            if (AvailableFadeTimes.ContainsKey(FadeOnTime.Value))
            {
                return AvailableFadeTimes[FadeOnTime.Value];
            }
            else
            {
                return Strings.MinDimTextSeventeen;
            }
        }

        public string GetSelectedFadeOffTime()
        {
            if (AvailableFadeTimes.ContainsKey(FadeOffTime.Value))
            {
                return AvailableFadeTimes[FadeOffTime.Value];
            }
            else
            {
                return Strings.MinDimTextSeventeen;
            }
        }

        /// <summary>
        /// Returns false for null or any other view model type, because the type pattern fails. A
        /// matching model is compared through EqualsWithParams with both flags passed on.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            return other is MinDimLevel1To10VViewModelData model && this.EqualsWithParams(model, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Copy the contenent of the properties and the contenent of the Parameter dictionary from model to the current instance.
        /// </summary>
        /// <param name="model">The data that will be copied adjust to the current instance.</param>
        public override void Copy(FeatureViewModel model)
        {
            // base.Copy runs before the cast. A model of another FeatureViewModel type therefore
            // throws InvalidCastException only after the base state has already been overwritten.
            base.Copy(model);

            MinDimLevel1To10VViewModelData temp = (MinDimLevel1To10VViewModelData)model;
            HasCurveSelection = temp.HasCurveSelection;
            OriginalMinDimLevel = temp.OriginalMinDimLevel;
            HasDimToOff = temp.HasDimToOff;
            HasFastFade = temp.HasFastFade;
            HasDimOffThreshold = temp.HasDimOffThreshold;
            HasFadeOnFadeOff = temp.HasFadeOnFadeOff;
            HasDimOffEnabled = temp.HasDimOffEnabled;
            HasMinDimCurrentLevel = temp.HasMinDimCurrentLevel;
            
            EnabledDimtoOffthreshold = temp.EnabledDimtoOffthreshold;

            // New dictionaries keep this instance from sharing the source's tables, as in the copy
            // constructor.
            AvailableCurves = new Dictionary<byte, string>(temp.AvailableCurves);
            AvailableFadeTimes = new Dictionary<byte, string>(temp.AvailableFadeTimes);

            EnabledFastFade.Value = temp.EnabledFastFade.Value;

            // The change notification is raised last, once every property has been copied, so
            // listeners never see a partly copied model.
            InvokeViewModelChanged(ConstantResolver.Resolve(9) != 0);
        }

        /// <summary>
        /// Initialize the Parameter dictionary.
        /// Adds the following Parameter from type Parameter{type}:
        /// LightLevel                 of type Int
        /// MinDimCurrentLevel         of type Int
        /// CurveSelection             of type Byte
        /// EnabledDimToOff            of type Bool
        /// FadeOnTime                 of type Byte
        /// FadeOffTime                of type Byte
        /// EnabledFastFade            of type Bool
        /// EnabledDimOffThreshold     of type Bool
        /// EnableMinDimCurrentLevel   of type Int
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // All entries are collected in a local dictionary and assigned to Parameters in one
            // step, replacing any earlier dictionary. Dictionary.Add throws ArgumentException if
            // two ids resolve to the same string.
            Dictionary<string, Parameter> temp = new Dictionary<string, Parameter>();
            // Every parameter gets the same canClip, maskValue and checkMaskMinus1 arguments. Only
            // LightLevel and MinDimCurrentLevel also set a Unit, percentage and milliampere
            // respectively.
            temp.Add(ParameterIds.LightLevelId, new Parameter<int>(
                                                valueName: ParameterIds.LightLevelId,
                                                readableValueName: Strings.MinDimTextTen,
                                                canClip: ConstantResolver.Resolve(7) != 0,
                                                maskValue: (ulong)ConstantResolver.Resolve(18),
                                                checkMaskMinus1: ConstantResolver.Resolve(9) != 0)
                                               { Unit = FeatureGenericStrings.ViewModel_Percentage});

            temp.Add(ParameterIds.MinDimCurrentLevelId, new Parameter<int>(
                                                valueName: ParameterIds.MinDimCurrentLevelId,
                                                readableValueName: Strings.MinDimTextTwo,
                                                canClip: ConstantResolver.Resolve(7) != 0,
                                                maskValue: (ulong)ConstantResolver.Resolve(18),
                                                checkMaskMinus1: ConstantResolver.Resolve(9) != 0)
                                                { Unit = FeatureGenericStrings.ViewModel_MilliAmpere });

            temp.Add(ParameterIds.CurveSelectionId, new Parameter<byte>(
                                                valueName: ParameterIds.CurveSelectionId,
                                                readableValueName: Strings.MinDimTextThree,
                                                canClip: ConstantResolver.Resolve(7) != 0,
                                                maskValue: (ulong)ConstantResolver.Resolve(18),
                                                checkMaskMinus1: ConstantResolver.Resolve(9) != 0));
            

            temp.Add(ParameterIds.EnabledDimToOffId, new Parameter<bool>(
                                                valueName: ParameterIds.EnabledDimToOffId,
                                                readableValueName: Strings.MinDimTextSix,
                                                canClip: ConstantResolver.Resolve(7) != 0,
                                                maskValue: (ulong)ConstantResolver.Resolve(18),
                                                checkMaskMinus1: ConstantResolver.Resolve(9) != 0));


            temp.Add(ParameterIds.FadeOnTimeId, new Parameter<byte>(
                                                valueName: ParameterIds.FadeOnTimeId,
                                                readableValueName: Strings.MinDimTextNine,
                                                canClip: ConstantResolver.Resolve(7) != 0,
                                                maskValue: (ulong)ConstantResolver.Resolve(18),
                                                checkMaskMinus1: ConstantResolver.Resolve(9) != 0));


            temp.Add(ParameterIds.FadeOffTimeId, new Parameter<byte>(
                                                valueName: ParameterIds.FadeOffTimeId,
                                                readableValueName: Strings.MinDimTextEight,
                                                canClip: ConstantResolver.Resolve(7) != 0,
                                                maskValue: (ulong)ConstantResolver.Resolve(18),
                                                checkMaskMinus1: ConstantResolver.Resolve(9) != 0));
            temp.Add(ParameterIds.EnabledFastFadeId, new Parameter<bool>(
                                                valueName: ParameterIds.EnabledFastFadeId,
                                                readableValueName: Strings.MinDimTextSeven,
                                                canClip: ConstantResolver.Resolve(7) != 0,
                                                maskValue: (ulong)ConstantResolver.Resolve(18),
                                                checkMaskMinus1: ConstantResolver.Resolve(9) != 0));

            temp.Add(ParameterIds.EnabledDimOffThresholdId, new Parameter<bool>(
                                                valueName: ParameterIds.EnabledDimOffThresholdId,
                                                readableValueName: Strings.MinDimTextSix,
                                                canClip: ConstantResolver.Resolve(7) != 0,
                                                maskValue: (ulong)ConstantResolver.Resolve(18),
                                                checkMaskMinus1: ConstantResolver.Resolve(9) != 0));


            temp.Add(ParameterIds.EnableMinDimCurrentLevelId, new Parameter<int>(
                                                valueName: ParameterIds.EnableMinDimCurrentLevelId,
                                                readableValueName: Strings.MinDimTextFour,
                                                canClip: ConstantResolver.Resolve(7) != 0,
                                                maskValue: (ulong)ConstantResolver.Resolve(18),
                                                checkMaskMinus1: ConstantResolver.Resolve(9) != 0));


            // The method is sealed and called from both constructors. Derived classes therefore
            // cannot change which parameters exist when construction reads them.
            Parameters = temp;
        }

        /// <summary>
        /// A static class for the parameter names.
        /// </summary>
        private static class ParameterIds
        {

            /// <summary>
            /// Each id is an expression-bodied property, so StringTable.LookupString runs again on
            /// every access. The keys used in Add and in the accessors match only as long as each
            /// lookup returns the same string.
            /// </summary>
            public static string LightLevelId => StringTable.LookupString(13284);

            public static string MinDimCurrentLevelId => StringTable.LookupString(13296);

            public static string CurveSelectionId => StringTable.LookupString(13186);

            public static string EnabledDimToOffId => StringTable.LookupString(13202);

            public static string FadeOnTimeId => StringTable.LookupString(13221);

            public static string FadeOffTimeId => StringTable.LookupString(13234);

            public static string EnabledFastFadeId => StringTable.LookupString(12864);

            public static string EnabledDimOffThresholdId => StringTable.LookupString(12881);

            public static string EnableMinDimCurrentLevelId => StringTable.LookupString(12924);

        }

    }
}
