/*
 * Holds the settings of a multi-channel AOC feature: a sum range, an active-channel count with its
 * own min and max, and a list of per-channel values, all kept in a parameter dictionary from the
 * base model. Construction builds that dictionary first, attaches the AocChannelRules validate and
 * correct delegates, then fills in defaults. Clone, Copy, the equality checks and Serialize all
 * work from the two sum fields plus the dictionary entries, so the dictionary must exist before
 * any parameter property is read.
 */
using System.Collections.Generic;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureAocMultiChannel
{
    public class AocMultiChannelViewModelData : FeatureViewModel
    {
        private static AocMultiChannelFeatures FeatureSet => Utility.FeatureSet.AocMultiChannel;

        /// <summary>
        /// The channel-count range is 1 to 6, with 2 channels active by default; sums and channel
        /// values both default to the range 150 to 2000.
        /// </summary>
        private const int MIN_NUMBER_CHANNELS_SUPPORTED = 1;
        private const int MAX_NUMBER_CHANNELS_SUPPORTED = 6;
        private const int DEFAULT_MAX_NUMBER_ACTIVE_CHANNELS = 2;
        private const int DEFAULT_SUM_MIN_VALUE = 150;
        private const int DEFAULT_SUM_MAX_VALUE = 2000;
        private const int DEFAULT_MIN_VALUE = 150;
        private const int DEFAULT_MAX_VALUE = 2000;
        private const bool DEFAULT_FEATURE_ENABLED = true;

        public AocMultiChannelViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // This must run before InitializeDefaultValues, because NumberOfActiveChannels and
            // Currents look their objects up in Parameters and that lookup would fail without it.
            InitializeParameterDictionary();

            ValidateModelDelegate = AocChannelRules.ApplyChannelLimits;
            CorrectModelDelegate = AocChannelRules.BalanceChannels;
            InitializeDefaultValues();
        }

        /// <summary>
        /// Used only by Clone. It builds a fresh parameter dictionary, so the clone gets its own
        /// Parameter objects, then copies values into them.
        /// </summary>
        private AocMultiChannelViewModelData(AocMultiChannelViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();

            SumMaxValue = model.SumMaxValue;
            SumMinValue = model.SumMinValue;
            NumberOfActiveChannels.Copy(model.NumberOfActiveChannels);
            Currents.Copy(model.Currents);
            ValidateModelDelegate = AocChannelRules.ApplyChannelLimits;
            CorrectModelDelegate = AocChannelRules.BalanceChannels;
            // Called last, after the sums and parameter values are set, so the base class can copy
            // its shared state over the new object.
            base.Copy(model);
        }

        public int SumMaxValue { get; set; }

        public int SumMinValue { get; set; }

        /// <summary>
        /// MaxNumberOfChannels and MinNumberOfChannels have no storage of their own; they read and
        /// write the bounds of the NumberOfActiveChannels parameter.
        /// </summary>
        public int MaxNumberOfChannels { get => NumberOfActiveChannels.Max; set => NumberOfActiveChannels.Max = value; }

        public int MinNumberOfChannels { get => NumberOfActiveChannels.Min; set => NumberOfActiveChannels.Min = value; }

        public bool EnableHide { get; set; }

        /// <summary>
        /// The cast assumes InitializeParameterDictionary stored a Parameter&lt;int&gt; under this
        /// key.
        /// </summary>
        public Parameter<int> NumberOfActiveChannels => (Parameter<int>)Parameters[AocMultiChannelParameters.NumberOfActiveChannels];

        public ContainerParameter<AocChannel> Currents => (ContainerParameter<AocChannel>)Parameters[AocMultiChannelParameters.AocChannels];

        /// <summary>
        /// Produces one item named after ReadableName. Its children are the enabled flag followed
        /// by one entry per parameter, in the dictionary's enumeration order.
        /// </summary>
        public override List<SerializedFeatureItemData> Serialize()
        {
            SerializedFeatureItemData data = new SerializedFeatureItemData(ReadableName, "", "", null);
            List<SerializedFeatureItemData> serializedFeatureItemData = new List<SerializedFeatureItemData>();

            data.ItemValues.Add(new SerializedFeatureItemData(FeatureSet.Enabled, FeatureEnabled.ToString(), "", null));

            foreach (var item in Parameters)
            {
                data.ItemValues.Add(item.Value.Serialize());
            }

            serializedFeatureItemData.Add(data);

            return serializedFeatureItemData;
        }

        public override object Clone()
        {
            return new AocMultiChannelViewModelData(this);
        }

        /// <summary>
        /// If compareEnable is set and both models are disabled, the method returns true before any
        /// result is used, so HasEnabled and FeatureVersion differences are ignored in that case.
        /// Otherwise it compares the sums (only when compareConfiguration is set) and then defers
        /// to base.EqualsWithParams.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var model = other as AocMultiChannelViewModelData;

            if (model == null)
            {
                return false;
            }

            bool isEqual = HasEnabled == model.HasEnabled;
            isEqual &= FeatureVersion == model.FeatureVersion;

            if (compareEnable && !FeatureEnabled && !model.FeatureEnabled)
            {
                return true;
            }

            if (compareConfiguration)
            {
                isEqual &= SumMaxValue == model.SumMaxValue;
                isEqual &= SumMinValue == model.SumMinValue;
            }

            if (!isEqual)
            {
                return false;
            }

            return base.EqualsWithParams(model, compareEnable, compareConfiguration);
        }
        /// <summary>
        /// The direct cast throws InvalidCastException if given another FeatureViewModel type. The
        /// false argument is passed to InvokeViewModelChanged after base.Copy has run.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            var modelIn = (AocMultiChannelViewModelData)model;

            SumMinValue = modelIn.SumMinValue;
            SumMaxValue = modelIn.SumMaxValue;

            base.Copy(modelIn);
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Unlike EqualsViewModelFromDevice, this compares the active-channel value, the channel
        /// container and both sums with no flags. It ignores the enabled state and the version.
        /// </summary>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            var model = other as AocMultiChannelViewModelData;

            if (model == null)
            {
                return false;
            }

            bool isEqual = NumberOfActiveChannels.Value == model.NumberOfActiveChannels.Value;

            isEqual &= Currents.Equals(model.Currents);
            isEqual &= SumMaxValue == model.SumMaxValue;
            isEqual &= SumMinValue == model.SumMinValue;

            return isEqual;
        }

        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>()
            {
                { AocMultiChannelParameters.NumberOfActiveChannels, new Parameter<int>(AocMultiChannelParameters.NumberOfActiveChannels, "", true, (ulong)IntLookup.lm(13), false) },
                { AocMultiChannelParameters.AocChannels, new ContainerParameter<AocChannel>(AocMultiChannelParameters.AocChannels, "") }
            };
        }

        /// <summary>
        /// For example, Value becomes 2, which lies inside the bounds of 1 to 6 set just before it.
        /// </summary>
        private void InitializeDefaultValues()
        {
            FeatureEnabled = DEFAULT_FEATURE_ENABLED;
            SumMinValue = DEFAULT_SUM_MIN_VALUE;
            SumMaxValue = DEFAULT_SUM_MAX_VALUE;
            NumberOfActiveChannels.Min = MIN_NUMBER_CHANNELS_SUPPORTED;
            NumberOfActiveChannels.Max = MAX_NUMBER_CHANNELS_SUPPORTED;
            NumberOfActiveChannels.Value = DEFAULT_MAX_NUMBER_ACTIVE_CHANNELS;

            // Six channels are always created, matching the maximum supported rather than the
            // default active count of 2, so raising the active count needs no new entries.
            for (int i = 0; i < MAX_NUMBER_CHANNELS_SUPPORTED; i++)
            {
                Currents.Parameters.Add(new AocChannel(DEFAULT_MIN_VALUE, DEFAULT_MAX_VALUE, DEFAULT_MIN_VALUE));
            }
        }
    }
}
