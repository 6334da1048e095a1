using System;
using System.Collections.Generic;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using Utility;
using NumChannelsParam = FeatureGenerics.ViewModel.Parameter<int>;
using ChannelsParam = FeatureGenerics.ViewModel.ContainerParameter<FeatureAocDualChannel.AocChannel>;

namespace FeatureAocDualChannel
{
    /// <summary>
    /// Feature dual channel view model data
    /// </summary>
    public class AocDualChannelViewModelData : FeatureViewModel
    {
        private const int MIN_NUMBER_CHANNELS_SUPPORTED = 1;
        private const int MAX_NUMBER_CHANNELS_SUPPORTED = 2;
        //limit the max active channels to 2 temporarily for channel current implementation
        private const int DEFAULT_MAX_NUMBER_ACTIVE_CHANNELS = 2;

        private const int DEFAULT_SUM_MIN_VALUE = 150;
        private const int DEFAULT_SUM_MAX_VALUE = 2000;
        private const int DEFAULT_MIN_VALUE = 150;
        private const int DEFAULT_MAX_VALUE = 2000;
        private const bool DEFAULT_FEATURE_ENABLED = true;


        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="featureId"></param>
        /// <param name="readableName"></param>
        /// <param name="featureVersion"></param>
        public AocDualChannelViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The Parameters dictionary must exist before anything else runs, because
            // NumberOfActiveChannels and Currents are looked up in it and the defaults below write
            // through them.
            this.InitializeParameterDictionary();

            // These delegates are also set in the copy constructor, so a clone keeps the same
            // validation and correction rules.
            ValidateModelDelegate = ChannelRules.ValidateViewModel;
            CorrectModelDelegate = ChannelRules.ClampChannelValues;

            InitializeDefaults();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="model"></param>
        private AocDualChannelViewModelData(AocDualChannelViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // Build a fresh parameter dictionary first so the Copy calls below fill this
            // instance's own parameters and not the source's.
            this.InitializeParameterDictionary();

            SumMaxValue = model.SumMaxValue;
            SumMinValue = model.SumMinValue;
            NumberOfActiveChannels.Copy(model.NumberOfActiveChannels);
            Currents.Copy(model.Currents);

            ValidateModelDelegate = ChannelRules.ValidateViewModel;
            CorrectModelDelegate = ChannelRules.ClampChannelValues;

            // The base copy runs after the feature's own fields and parameters have been copied.
            base.Copy(model);
        }

        /// <summary>
        /// Aoc dual channel sum maximum value
        /// </summary>
        public int SumMaxValue { get; set; }

        /// <summary>
        /// Aoc dual channel sum mimimum value
        /// </summary>
        public int SumMinValue { get; set; }


        /// <summary>
        /// Maximum number of sensor channels
        /// </summary>
        public int MaxNumberOfChannels
        {
            // The limit lives on the parameter itself, so it is copied and compared together with
            // the parameter.
            get { return NumberOfActiveChannels.Max; }
            set { NumberOfActiveChannels.Max = value; }
        }

        /// <summary>
        /// Minimum number of sensor channels
        /// </summary>
        public int MinNumberOfChannels
        {
            get
            {
                return NumberOfActiveChannels.Min;
            }
            set
            {
                NumberOfActiveChannels.Min = value;
            }
        }

        /// <summary>
        /// Flag indicating whether feature can be hidden
        /// </summary>
        public bool EnableHide { get; set; }

        /// <summary>
        /// Number of active channels
        /// </summary>
        public NumChannelsParam NumberOfActiveChannels => (NumChannelsParam) Parameters[AocDualChannelParameters.NumberOfActiveChannels];

        /// <summary>
        /// List of channels
        /// </summary>
        public ChannelsParam Currents => (ChannelsParam)Parameters[AocDualChannelParameters.AocChannels];

        /// <summary>
        /// Serialize feature
        /// </summary>
        /// <returns></returns>
        public override List<SerializedFeatureItemData> Serialize()
        {

            SerializedFeatureItemData featureData = null;
            List<SerializedFeatureItemData> data = new List<SerializedFeatureItemData>();

            featureData = new SerializedFeatureItemData(ReadableName, "", "");

            // The enabled flag is always the first item, followed by one item per parameter in
            // dictionary order.
            featureData.ItemValues.Add(new SerializedFeatureItemData(FeatureSet.AocDualChannel.Enabled, FeatureEnabled.ToString(), ""));

            //Serialize all parameters
            foreach (var par in Parameters)
            {
                featureData.ItemValues.Add(par.Value.Serialize());
            }

            data.Add(featureData);

            return data;
        }

        /// <summary>
        /// Creates a copy of the object
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            return new AocDualChannelViewModelData(this);
        }


        /// <summary>
        /// Compares parameters in this model with parameters in another and returns true if model devices are equal false if not
        /// </summary>
        /// <param name="other"></param>
        /// <param name="compareEnable"></param>
        /// <param name="compareConfiguration"></param>
        /// <returns></returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            AocDualChannelViewModelData o = other as AocDualChannelViewModelData;

            // A null argument or a model of another feature type is never equal.
            if (o == null)
            {
                return false;
            }

            // HasEnabled and FeatureVersion are always compared, whatever the flags are.
            bool equals = this.HasEnabled == o.HasEnabled;

            equals &= FeatureVersion == o.FeatureVersion;

            if (compareEnable)
            {
                // When both sides are disabled, this returns true at once and ignores the
                // HasEnabled and FeatureVersion results above. The configuration and parameter
                // checks below are skipped too.
                if ((!FeatureEnabled) && (!o.FeatureEnabled))
                {
                    return true;
                }
            }

            if (compareConfiguration)
            {
                equals &= SumMaxValue == o.SumMaxValue;
                equals &= SumMinValue == o.SumMinValue;
            }


            // Because of the short-circuit, the base parameter comparison runs only when every
            // field compared so far matches.
            equals = equals && base.EqualsWithParams(o, compareEnable, compareConfiguration);

            return equals;
        }

        /// <summary>
        /// Copy elements from model
        /// </summary>
        /// <param name="model"></param>
        public override void Copy(FeatureViewModel model)
        {
            // The explicit cast throws InvalidCastException for any other feature type. Unlike
            // Clone, this copies only the sum limits plus whatever the base copy takes.
            var source = (AocDualChannelViewModelData)model;

            //RO parameters
            this.SumMaxValue = source.SumMaxValue;
            this.SumMinValue = source.SumMinValue;
            base.Copy(source);

            //GenerateViewModelChanged
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Compares this model with another
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            AocDualChannelViewModelData o = other as AocDualChannelViewModelData;

            if (o == null)
            {
                return false;
            }

            //Is equal dual channel
            bool isEqual = NumberOfActiveChannels.Value == o.NumberOfActiveChannels.Value;
            isEqual &= Currents.Equals(o.Currents);
            isEqual &= SumMaxValue == o.SumMaxValue;
            isEqual &= SumMinValue == o.SumMinValue;

            return isEqual;
        }

        /// <summary>
        /// Initializes parameter dictionary
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // The dictionary keys are the parameter names that NumberOfActiveChannels and Currents
            // use to look them up.
            this.Parameters = new Dictionary<string, Parameter>()
            {
                //Contains all available parameters.
                {AocDualChannelParameters.NumberOfActiveChannels, new NumChannelsParam(AocDualChannelParameters.NumberOfActiveChannels, "", true, DEFAULT_MAX_NUMBER_ACTIVE_CHANNELS, false)},
                {AocDualChannelParameters.AocChannels, new ChannelsParam(AocDualChannelParameters.AocChannels, "")}
            };

        }

        /// <summary>
        /// Sets the default values of the feature
        /// </summary>
        private void InitializeDefaults()
        {
            FeatureEnabled = DEFAULT_FEATURE_ENABLED;
            SumMinValue = DEFAULT_SUM_MIN_VALUE;
            SumMaxValue = DEFAULT_SUM_MAX_VALUE;
            NumberOfActiveChannels.Min = MIN_NUMBER_CHANNELS_SUPPORTED;
            NumberOfActiveChannels.Max = MAX_NUMBER_CHANNELS_SUPPORTED;
            // The value is set after Min and Max so the range already holds when it is assigned.
            // By default, both of the 1 to 2 supported channels are active.
            NumberOfActiveChannels.Value = MAX_NUMBER_CHANNELS_SUPPORTED;

            // One channel is created per supported channel. Each has min 150, max 2000 and a
            // starting value of 150, which matches the default sum range of 150 to 2000.
            for (int i = 0; i < MAX_NUMBER_CHANNELS_SUPPORTED; i++)
            {
                Currents.Parameters.Add(new AocChannel(DEFAULT_MIN_VALUE, DEFAULT_MAX_VALUE, DEFAULT_MIN_VALUE));
            }
        }
    }
}
