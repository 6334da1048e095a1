/*
 * Holds the settings of a multi-channel CCT feature as a keyed dictionary of typed parameters plus
 * a container of per-channel curves. The public constructor builds the dictionary, fills in ranges
 * and defaults, then attaches validation and clamping delegates from CctViewModelValidator. Clone
 * goes through the private constructor, which rebuilds the dictionary and copies values from the
 * source model instead of applying defaults. Serialize flattens every parameter into a single
 * item, and EqualsViewModelFromDevice compares the general parameters and only the active curves.
 * The typed properties read the dictionary by key, so InitializeParameterDictionary must run
 * before any of them is used.
 */
using FeatureGenerics.ViewModel;
using FeatureGenerics.Validator;
using System;
using System.Collections.Generic;
using FeatureGenerics;

namespace FeatureCctMultiChannel
{
    public class CctMultiChannelViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Range and default of NumberOfActiveCurves: at least 1 and at most 10 active channels,
        /// with 1 active by default.
        /// </summary>
        const int MIN_NUMBER_CHANNELS_SUPPORTED = 1;
        const int MAX_NUMBER_CHANNELS_SUPPORTED = 10;
        const int DEFAULT_MAX_NUMBER_ACTIVE_CHANNELS = 1;

        /// <summary>
        /// Per-curve defaults applied to every one of the 10 curves: a 2700 K curve value allowed
        /// within 0 to 65535.
        /// </summary>
        const int VALUE_CCT_CURVE = 2700;
        const int MAX_VALUE_CCT_CURVE = UInt16.MaxValue;
        const int MIN_VALUE_CCT_CURVE = 0;

        /// <summary>
        /// Warm and cold percentages are each limited to 0 to 100, with a curve starting at 100
        /// warm and 0 cold.
        /// </summary>
        const byte DEFAULT_WARM_PERCENTAGE_VALUE = 100;
        const byte MIN_WARM_PERCENTAGE_VALUE = 0;
        const byte MAX_WARM_PERCENTAGE_VALUE = 100;

        const byte DEFAULT_COLD_PERCENTAGE_VALUE = 0;
        const byte MIN_COLD_PERCENTAGE_VALUE = 0;
        const byte MAX_COLD_PERCENTAGE_VALUE = 100;
        public CctMultiChannelViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The dictionary must exist before SetDefaultValues, because that method reaches every
            // parameter through the Parameters lookups.
            InitializeParameterDictionary();
            SetDefaultValues();
            ValidateModelDelegate = CctViewModelValidator.Validate;
            CorrectModelDelegate = CctViewModelValidator.ClampValues;
        }

        /// <summary>
        /// Skips SetDefaultValues, so all values and curves come from base.Copy(model). Because it
        /// calls base.Copy directly rather than the Copy override below, cloning does not raise
        /// InvokeViewModelChanged.
        /// </summary>
        private CctMultiChannelViewModelData(CctMultiChannelViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            CorrectModelDelegate = CctViewModelValidator.ClampValues;
            ValidateModelDelegate = CctViewModelValidator.Validate;
            base.Copy(model);
        }

        const int MINCCTVALUE_MIN = 0;
        const int MINCCTVALUE_MAX = UInt16.MaxValue;
        const int MINCCTVALUE_VALUE = 0;
        /// <summary>
        /// Each typed property indexes Parameters and casts the entry, so a missing key throws
        /// KeyNotFoundException and an entry of another type throws InvalidCastException.
        /// </summary>
        public Parameter<int> MinCctValue => (Parameter<int>)Parameters[CctMultiChannelParameters.MinCctValue];

        const int MAXCCTVALUE_MIN = 0;
        const int MAXCCTVALUE_MAX = UInt16.MaxValue;
        const int MAXCCTVALUE_VALUE = UInt16.MaxValue;
        public Parameter<int> MaxCctValue => (Parameter<int>)Parameters[CctMultiChannelParameters.MaxCctValue];

        const int CCTVALUE_MIN = 0;
        const int CCTVALUE_MAX = UInt16.MaxValue;
        const int CCTVALUE_VALUE = 0;
        public Parameter<int> CctValue => (Parameter<int>)Parameters[CctMultiChannelParameters.CctValue];

        const byte WARMEFFICACY_MIN = 0;
        const byte WARMEFFICACY_MAX = Byte.MaxValue;
        const byte WARMEFFICACY_VALUE = 117;
        public Parameter<byte> WarmEfficacy => (Parameter<byte>)Parameters[CctMultiChannelParameters.WarmEfficacy];

        const byte COLDEFFICACY_MIN = 0;
        const byte COLDEFFICACY_MAX = Byte.MaxValue;
        const byte COLDEFFICACY_VALUE = 100;
        public Parameter<byte> ColdEfficacy => (Parameter<byte>)Parameters[CctMultiChannelParameters.ColdEfficacy];

        public Parameter<int> NumberOfActiveCurves => (Parameter<int>)Parameters[CctMultiChannelParameters.NumberOfActiveCurves];
        
        public ContainerParameter<CctCurves> CctCurves => (ContainerParameter<CctCurves>)Parameters[CctMultiChannelParameters.CctCurves];

        /// <summary>
        /// Always returns a list with exactly one item, named by ReadableName, whose values are the
        /// serialized parameters in dictionary order. The curve container is serialized as one of
        /// those values.
        /// </summary>
        public override List<SerializedFeatureItemData> Serialize()
        {
            List<SerializedFeatureItemData> serializedCurves = new List<SerializedFeatureItemData>();

            SerializedFeatureItemData serializedFeatureItem = new SerializedFeatureItemData(ReadableName, "", "", null);

            //serialize parameters of the main Editor window
            foreach (var item in Parameters)
                serializedFeatureItem.ItemValues.Add(item.Value.Serialize());

            serializedCurves.Add(serializedFeatureItem);
                                    
            return serializedCurves;
        }

        public override object Clone()
        {
            return new CctMultiChannelViewModelData(this);
        }

        /// <summary>
        /// Returns false when other is not this type. The base comparison is always made with its
        /// configuration flag set to false. When compareConfiguration is set, it then checks all
        /// parameters except the curve container, and compares curves by index only up to this
        /// model's NumberOfActiveCurves. For example, with 3 active curves, indices 0 to 2 are
        /// compared and differences in indices 3 to 9 are ignored.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            CctMultiChannelViewModelData otherFeature = other as CctMultiChannelViewModelData;

            if (otherFeature == null)
                return false;

            //check if the standard feature properties are equal
            bool isEqual = base.EqualsWithParams(otherFeature, compareEnable, false);

            if (!compareConfiguration)
                return isEqual;

            //check if each curve's value is equal from devices 
            isEqual &= base.ParametersAreEqualExcept(new List<string>() { CctMultiChannelParameters.CctCurves }, otherFeature);

            for (int i = 0; i < NumberOfActiveCurves.Value; i++)
                isEqual &= CctCurves.Parameters[i].Equals(otherFeature.CctCurves.Parameters[i]);

            return isEqual;
        }

        /// <summary>
        /// The cast throws InvalidCastException if model is another feature type. After the values
        /// are copied, listeners are notified with false.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            var otherFeature = (CctMultiChannelViewModelData)model;

            base.Copy(otherFeature);
            base.InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Sealed because the constructors call it, so derived classes cannot replace it. Each call
        /// assigns a new dictionary, discarding any earlier parameters and curves.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>()
            {
                {CctMultiChannelParameters.MinCctValue, new Parameter<int>(CctMultiChannelParameters.MinCctValue, Strings.LocalizedText13, true, UInt16.MaxValue, false)
                {
                    Unit = FeatureGenericStrings.ViewModel_Kelvin
                } },
                {CctMultiChannelParameters.MaxCctValue, new Parameter<int>(CctMultiChannelParameters.MaxCctValue, Strings.LocalizedText12, true, UInt16.MaxValue, false)
                {
                    Unit = FeatureGenericStrings.ViewModel_Kelvin
                } },
                {CctMultiChannelParameters.CctValue, new Parameter<int>(CctMultiChannelParameters.CctValue, Strings.LocalizedText02, true, UInt16.MaxValue, false)
                {
                    Unit = FeatureGenericStrings.ViewModel_Kelvin
                } },
                {CctMultiChannelParameters.WarmEfficacy, new Parameter<byte>(CctMultiChannelParameters.WarmEfficacy, Strings.LocalizedText17, true, UInt16.MaxValue, false)},
                {CctMultiChannelParameters.ColdEfficacy, new Parameter<byte>(CctMultiChannelParameters.ColdEfficacy, Strings.LocalizedText05, true, UInt16.MaxValue, false)},
                {CctMultiChannelParameters.NumberOfActiveCurves, new Parameter<int>(CctMultiChannelParameters.NumberOfActiveCurves, Strings.LocalizedText14, true, UInt16.MaxValue, false)},
                {CctMultiChannelParameters.CctCurves, new ContainerParameter<CctCurves>(CctMultiChannelParameters.CctCurves, Strings.LocalizedText01) }
            };
        }

        /// <summary>
        /// Sets each scalar parameter's Min and Max before its Value, and sets HasEnabled to false.
        /// </summary>
        private void SetDefaultValues()
        {
            HasEnabled = false;

            MinCctValue.Min = MINCCTVALUE_MIN;
            MinCctValue.Max = MINCCTVALUE_MAX;
            MinCctValue.Value = MINCCTVALUE_VALUE;

            MaxCctValue.Min = MAXCCTVALUE_MIN;
            MaxCctValue.Max = MAXCCTVALUE_MAX;
            MaxCctValue.Value = MAXCCTVALUE_VALUE;

            CctValue.Min = CCTVALUE_MIN;
            CctValue.Max = CCTVALUE_MAX;
            CctValue.Value = CCTVALUE_VALUE;

            WarmEfficacy.Min = WARMEFFICACY_MIN;
            WarmEfficacy.Max = WARMEFFICACY_MAX;
            WarmEfficacy.Value = WARMEFFICACY_VALUE;

            ColdEfficacy.Min = COLDEFFICACY_MIN;
            ColdEfficacy.Max = COLDEFFICACY_MAX;
            ColdEfficacy.Value = COLDEFFICACY_VALUE;

            // NumberOfActiveCurves is limited to 1 to 10 and starts at 1.
            NumberOfActiveCurves.Min = MIN_NUMBER_CHANNELS_SUPPORTED;
            NumberOfActiveCurves.Max = MAX_NUMBER_CHANNELS_SUPPORTED;
            NumberOfActiveCurves.Value = DEFAULT_MAX_NUMBER_ACTIVE_CHANNELS;

            // All 10 curves are created regardless of how many are active, so raising
            // NumberOfActiveCurves up to its maximum always finds a curve at each index.
            for (int i = 0; i < MAX_NUMBER_CHANNELS_SUPPORTED; i++)
            {
                CctCurves.Parameters.Add(new CctCurves()
                {
                    CctCurveValueParameter =
                    {
                        Min = MIN_VALUE_CCT_CURVE,
                        Max = MAX_VALUE_CCT_CURVE,
                        Value = VALUE_CCT_CURVE
                    },
                    WarmPercentageParameter =
                    {
                        Min = MIN_WARM_PERCENTAGE_VALUE,
                        Max = MAX_WARM_PERCENTAGE_VALUE,
                        Value = DEFAULT_WARM_PERCENTAGE_VALUE
                    },
                    ColdPercentageParameter =
                    {
                        Min = MIN_COLD_PERCENTAGE_VALUE,
                        Max = MAX_COLD_PERCENTAGE_VALUE,
                        Value = DEFAULT_COLD_PERCENTAGE_VALUE
                    }
                }
                );
            }
        }
    }
}
