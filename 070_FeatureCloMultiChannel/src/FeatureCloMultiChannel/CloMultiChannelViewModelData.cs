/*
 * Holds the multi-channel CLO feature state as a parameter dictionary: one bounded integer for the
 * active-channel count and six scene containers, one per channel schedule. Both constructors build
 * the dictionary first, because every typed parameter property is a cast lookup into it. Clone
 * runs the private copy constructor, so the clone starts with its own dictionary before values are
 * copied in. Step value, maximum dim level and maximum burning hours live outside the dictionary
 * and are copied and compared explicitly.
 */
using FeatureClo;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using Utility;
using FeatureGenerics.Validator;

namespace FeatureCloMultiChannel
{
    public class CloMultiChannelViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Default bounds 1..6 and starting value 2 for the active-channel count; device properties
        /// can replace the bounds and value during initialization.
        /// </summary>
        private const int MIN_NUMBER_CHANNELS_SUPPORTED = 1;
        private const int MAX_NUMBER_CHANNELS_SUPPORTED = 6;
        private const int DEFAULT_MAX_NUMBER_ACTIVE_CHANNELS = 2;

        /// <summary>
        /// Sets the ScheduleValidation delegates and the half-hour step, then builds the parameter
        /// dictionary, which must exist before any typed parameter property is read. The feature
        /// starts enabled.
        /// </summary>
        public CloMultiChannelViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            _enabled = true;
            ValidateModelDelegate = ScheduleValidation.ValidateSchedules;
            CorrectModelDelegate = ScheduleValidation.NormalizeSchedules;
            StepValue = (int)TimeIntervals.HalfHour;
            MaxDimLevel = (int)FadeLevels.MaxFade;
            InitializeParameterDictionary();
            MaxBurningHours = (int)FeatureClo.Constants.DEFAULT_MAX_BURNING_HOURS;
        }

        /// <summary>
        /// Builds a new dictionary, copies the channel count explicitly, then Copy(model) brings
        /// over the base state and raises the view-model change notification.
        /// </summary>
        private CloMultiChannelViewModelData(CloMultiChannelViewModelData model) :
            base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            StepValue = model.StepValue;
            ValidateModelDelegate = ScheduleValidation.ValidateSchedules;
            CorrectModelDelegate = ScheduleValidation.NormalizeSchedules;
            InitializeParameterDictionary();
            ((Parameter<int>)NumberOfActiveChannels).Copy(model.NumberOfActiveChannels);
            MaxDimLevel = model.MaxDimLevel;
            MaxBurningHours = model.MaxBurningHours;
            Copy(model);
        }

        public int StepValue { get; set; }
        public int MaxBurningHours { get; set; }
        public int MaxDimLevel { get; set; }
        /// <summary>
        /// Has no field of its own: it reads and writes the Max bound of NumberOfActiveChannels, so
        /// changing one changes the other.
        /// </summary>
        public int MaxNumberOfChannels
        {
            get { return NumberOfActiveChannels.Max; }
            set { NumberOfActiveChannels.Max = value; }
        }
        /// <summary>
        /// Forwards to the Min bound of NumberOfActiveChannels, like MaxNumberOfChannels does for
        /// Max.
        /// </summary>
        public int MinNumberOfChannels
        {
            get { return NumberOfActiveChannels.Min; }
            set { NumberOfActiveChannels.Min = value; }
        }
        /// <summary>
        /// These getters use direct casts, so an entry replaced by a parameter of another type
        /// throws InvalidCastException; a missing key throws from the dictionary indexer.
        /// </summary>
        public Parameter<int> NumberOfActiveChannels { get { return (Parameter<int>)Parameters[CLOMultiChannelParameters.NumberOfActiveChannels]; } }
        public ContainerParameter<CLOScene> ChannelOneSchedule { get { return (ContainerParameter<CLOScene>)Parameters[Utility.FeatureSet.CloMultiChannel.ChannelOneSettings]; } }
        public ContainerParameter<CLOScene> ChannelTwoSchedule { get { return (ContainerParameter<CLOScene>)Parameters[Utility.FeatureSet.CloMultiChannel.ChannelTwoSettings]; } }
        public ContainerParameter<CLOScene> ChannelThreeSchedule { get { return (ContainerParameter<CLOScene>)Parameters[Utility.FeatureSet.CloMultiChannel.ChannelThreeSettings]; } }
        public ContainerParameter<CLOScene> ChannelFourSchedule { get { return (ContainerParameter<CLOScene>)Parameters[Utility.FeatureSet.CloMultiChannel.ChannelFourSettings]; } }
        public ContainerParameter<CLOScene> ChannelFiveSchedule { get { return (ContainerParameter<CLOScene>)Parameters[Utility.FeatureSet.CloMultiChannel.ChannelFiveSettings]; } }
        public ContainerParameter<CLOScene> ChannelSixSchedule { get { return (ContainerParameter<CLOScene>)Parameters[Utility.FeatureSet.CloMultiChannel.ChannelSixSettings]; } }

        public override object Clone()
        {
            return new CloMultiChannelViewModelData(this);
        }

        /// <summary>
        /// Always compares HasEnabled, FeatureVersion and the parameters; FeatureEnabled only when
        /// compareEnable is true, and StepValue, MaxBurningHours and MaxDimLevel only when
        /// compareConfiguration is true. For example, two models differing only in StepValue are
        /// equal with compareConfiguration false. Any other view model type gives false.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var model = other as CloMultiChannelViewModelData;
            if (model == null)
                return false;

            var isEquals = (HasEnabled == model.HasEnabled)
                         && (FeatureVersion == model.FeatureVersion)
                         && (!compareEnable || FeatureEnabled == model.FeatureEnabled)
                         && (!compareConfiguration || ((StepValue == model.StepValue)
                                                      && (MaxBurningHours == model.MaxBurningHours)
                                                      && (MaxDimLevel == model.MaxDimLevel)))
                         && EqualsWithParams(model, compareEnable, compareConfiguration);
            return isEquals;
        }

        /// <summary>
        /// Throws ArgumentException for null or a different view model type before touching any
        /// state. The notification is raised last, after base.Copy, so listeners see a fully copied
        /// model.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            var other = model as CloMultiChannelViewModelData;

            if (other == null)
                throw new ArgumentException("model");

            StepValue = other.StepValue;

            ((Parameter<int>)NumberOfActiveChannels).Copy(other.NumberOfActiveChannels);
            MaxDimLevel = other.MaxDimLevel;
            MaxBurningHours = other.MaxBurningHours;
            base.Copy(other);
            InvokeViewModelChanged();
        }
        /// <summary>
        /// Replaces the whole dictionary, so scenes added earlier by the initializer are discarded;
        /// it has to run before Initialize fills the schedules. Seven entries: the channel count
        /// plus six empty scene containers.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            base.Parameters = new Dictionary<String, Parameter>()
            {
                { 
                    CLOMultiChannelParameters.NumberOfActiveChannels, 
                    new Parameter<int>(CLOMultiChannelParameters.NumberOfActiveChannels, String.Empty) { Min = MIN_NUMBER_CHANNELS_SUPPORTED, Max = MAX_NUMBER_CHANNELS_SUPPORTED, Value = DEFAULT_MAX_NUMBER_ACTIVE_CHANNELS } 
                }, 
                { 
                    Utility.FeatureSet.CloMultiChannel.ChannelOneSettings, 
                    new ContainerParameter<CLOScene>(Utility.FeatureSet.CloMultiChannel.ChannelOneSettings, String.Empty) 
                }, 
                { 
                    Utility.FeatureSet.CloMultiChannel.ChannelTwoSettings, 
                    new ContainerParameter<CLOScene>(Utility.FeatureSet.CloMultiChannel.ChannelTwoSettings, String.Empty) 
                }, 
                { 
                    Utility.FeatureSet.CloMultiChannel.ChannelThreeSettings,
                    new ContainerParameter<CLOScene>(Utility.FeatureSet.CloMultiChannel.ChannelThreeSettings, String.Empty) 
                },
                { 
                    Utility.FeatureSet.CloMultiChannel.ChannelFourSettings,
                    new ContainerParameter<CLOScene>(Utility.FeatureSet.CloMultiChannel.ChannelFourSettings, String.Empty) 
                }, 
                { 
                    Utility.FeatureSet.CloMultiChannel.ChannelFiveSettings,
                    new ContainerParameter<CLOScene>(Utility.FeatureSet.CloMultiChannel.ChannelFiveSettings, String.Empty) 
                }, 
                { 
                    Utility.FeatureSet.CloMultiChannel.ChannelSixSettings,
                    new ContainerParameter<CLOScene>(Utility.FeatureSet.CloMultiChannel.ChannelSixSettings, String.Empty) 
                }
            };
            // Bounds and default are set again through the typed property once the dictionary
            // exists.
            NumberOfActiveChannels.Min = MIN_NUMBER_CHANNELS_SUPPORTED;
            NumberOfActiveChannels.Max = MAX_NUMBER_CHANNELS_SUPPORTED;
            NumberOfActiveChannels.Value = DEFAULT_MAX_NUMBER_ACTIVE_CHANNELS;
        }
    }
}
