/*
 * Holds the editable state of a two-channel dimming schedule: a parameter dictionary with a
 * midnight offset, a time-based flag, a minimum dim level, an override flag and one scene list per
 * channel, plus plain flags that affect how schedules are shown and compared. Both constructors
 * build the dictionary first, and the typed getters then cast entries looked up by key. Scene
 * lists are edited on a clone and written back with Copy. InitTimeBasedValue reorders both lists
 * so that, when the schedule is not time based, early-morning scenes move to the following day.
 * Validation and correction are handed to ScheduleRules through delegates set in both
 * constructors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;

namespace FeatureDynadimmerDualChannel
{
    /// <summary>
    /// View model for the dual-channel dimmer feature; its typed parameters live in the base
    /// Parameters dictionary and are read through the getters below.
    /// </summary>
    public class DynadimmerDualChannelViewModelData : FeatureViewModel
    {
        /// <summary>
        /// With TimeBased on, the schedule window covers one calendar day, from hour 0 to hour 24.
        /// </summary>
        public const int TIME_BASED_START_HOUR = 0;
        public const int TIME_BASED_END_HOUR = 24;

        /// <summary>
        /// With TimeBased off, start and end are both 12, so the window runs from noon to noon of
        /// the next day, and scenes before noon are placed on day 2 by InitTimeBasedValue.
        /// </summary>
        public const int NOT_TIME_BASED_START_HOUR = 12;
        public const int NOT_TIME_BASED_END_HOUR = 12;
        /// <summary>
        /// Used by the public constructor only; the copy constructor takes the value from the
        /// source model instead.
        /// </summary>
        private const int DEFAULT_MAX_NUMBER_OF_SCENES = 5;
        #region C'Tors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="featureId">Feature identifier</param>
        /// <param name="readableName">Readable name</param>
        /// <param name="featureVersion">Version of the feature</param>
        /// <param name="featureIdExtension">Extension of the feature</param>
        public DynadimmerDualChannelViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            FillStartOfGraph = true;
            TimeBasedType = DynadimTimeBased.TimeBased;
            HasOverride = false;
            OverrideHandledByInterfaceSelection = false;
            ClipToMinDimLevel = false;
            // ScheduleRules supplies the validate and correct behaviour; the copy constructor sets
            // the same two delegates, so clones check schedules the same way.
            ValidateModelDelegate = ScheduleRules.ValidateSchedules;
            CorrectModelDelegate = ScheduleRules.SortAndTrimSchedules;
            // Must come before the lines below, because MidnightOffset, TimeBased, MinDimLevel and
            // OverrideEnabled all look up entries that this call creates.
            InitializeParameterDictionary();
            _enabled = false;
            MaxNumberOfScenes = DEFAULT_MAX_NUMBER_OF_SCENES;
            // The midnight offset bounds come from RandomSource, while the starting value is 0.
            MidnightOffset.Min = RandomSource.GetValue(84);
            MidnightOffset.Max = RandomSource.GetValue(83);
            MidnightOffset.Value = 0;
            TimeBased.Value = false;
            // The minimum dim level is kept as a percentage from 0 to 100, matching the percentage
            // unit set on the parameter.
            MinDimLevel.Min = 0;
            MinDimLevel.Max = 100;
            MinDimLevel.Value = 0;
            OverrideEnabled.Value = false;
        }

        /// <summary>
        /// Copy c'tor
        /// </summary>
        /// <param name="model">Model to copy</param>
        private DynadimmerDualChannelViewModelData(DynadimmerDualChannelViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // Plain properties are copied one by one here because base.Copy only handles the base
            // state and the parameters.
            FillStartOfGraph = model.FillStartOfGraph;
            HasFadeTime = model.HasFadeTime;
            HasExtendedFadeTime = model.HasExtendedFadeTime;
            TimeBasedType = model.TimeBasedType;
            HasOverride = model.HasOverride;
            OverrideHandledByInterfaceSelection = model.OverrideHandledByInterfaceSelection;
            NumberOfScenes = model.NumberOfScenes;
            MaxNumberOfScenes = model.MaxNumberOfScenes;
            ChannelOneActive = model.ChannelOneActive;
            ChannelTwoActive = model.ChannelTwoActive;
            ValidateModelDelegate = ScheduleRules.ValidateSchedules;
            CorrectModelDelegate = ScheduleRules.SortAndTrimSchedules;
            // Creates fresh parameter objects for this instance, which base.Copy then fills from
            // the source model.
            InitializeParameterDictionary();
            base.Copy(model);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Set to DEFAULT_MAX_NUMBER_OF_SCENES by the public constructor; AddScene and AddSceneTwo
        /// do not check it.
        /// </summary>
        public int MaxNumberOfScenes { get; set; }

        public int NumberOfScenes { get; set; }

        public bool HasFadeTime { get; set; }

        public DynadimExtendedFadeTime HasExtendedFadeTime { get; set; }

        public DynadimTimeBased TimeBasedType { get; set; }

        public bool HasOverride { get; set; }

        public bool OverrideHandledByInterfaceSelection { get; set; }

        public bool FillStartOfGraph { get; set; }

        public bool ClipToMinDimLevel { get; set; }

        /// <summary>
        /// Gets the start hour
        /// </summary>
        public int StartHour
        {
            get
            {
                // Derived from the TimeBased parameter on every read, so changing that parameter
                // shifts StartHour at once: 0 when time based, 12 otherwise.
                return TimeBased.Value ? TIME_BASED_START_HOUR : NOT_TIME_BASED_START_HOUR;
            }
        }

        /// <summary>
        /// Gets the end hour
        /// </summary>
        public int EndHour
        {
            get
            {
                return TimeBased.Value ? TIME_BASED_END_HOUR : NOT_TIME_BASED_END_HOUR;
            }
        }

        /// <summary>
        /// Gets the midnight offset
        /// </summary>
        public Parameter<int> MidnightOffset
        {
            // Throws an InvalidCastException if the dictionary entry under this key is not a
            // Parameter<int>.
            get { return (Parameter<int>)this.Parameters[DynadimmerDualChannelParameters.MidnightOffset]; }
        }

        /// <summary>
        /// Gets the override parameter
        /// </summary>
        public Parameter<bool> OverrideEnabled
        {
            get { return (Parameter<bool>)this.Parameters[DynadimmerDualChannelParameters.Override]; }
        }

        /// <summary>
        /// Gets the time based parameter
        /// </summary>
        public Parameter<bool> TimeBased
        {
            get { return (Parameter<bool>)this.Parameters[DynadimmerDualChannelParameters.TimeBased]; }
        }

        /// <summary>
        /// Gets the min dimlevel parameter
        /// </summary>
        public Parameter<int> MinDimLevel
        {
            get
            {
                return (Parameter<int>)this.Parameters[DynadimmerDualChannelParameters.MinDimLevel];
            }
        }

        /// <summary>
        /// Gets the schedule container parameter
        /// </summary>
        public ContainerParameter<DynadimmerDualChannelScene> Schedule
        {
            // Channel one scene list, stored under the ChannelOneSchedule key.
            get { return (ContainerParameter<DynadimmerDualChannelScene>)this.Parameters[DynadimmerDualChannelParameters.ChannelOneSchedule]; }
        }

        /// <summary>
        /// Channel two scene list, stored under the ChannelTwoSchedule key; it is edited through
        /// the ...Two methods.
        /// </summary>
        public ContainerParameter<DynadimmerDualChannelScene> ScheduleTwo
        {
            get { return (ContainerParameter<DynadimmerDualChannelScene>)this.Parameters[DynadimmerDualChannelParameters.ChannelTwoSchedule]; }
        }

        /// <summary>
        /// Internal channel flags; the copy constructor carries them over, but
        /// Copy(FeatureViewModel) does not.
        /// </summary>
        internal bool ChannelOneActive { get; set; }

        internal bool ChannelTwoActive { get; set; }
        #endregion

        #region Methods
            /// <summary>
            /// Clones the DynadimmerDualChannelViewModelData instance and returns the result cast to object
            /// </summary>
            /// <remarks>Calls the private copy constructor, passing the current instance as the parameter</remarks>
            /// <returns>Cloned DynadimmerDualChannelViewModelData instance cast to object</returns>
            public override object Clone()
        {
            // Goes through the private copy constructor, so the clone gets its own parameter
            // dictionary filled by base.Copy.
            return new DynadimmerDualChannelViewModelData(this);
        }

        /// <summary>
        /// Get a country list.
        /// </summary>
        public Dictionary<string, int> GetCountryList()
        {
            // ToDictionary throws ArgumentException if two countries share a name; the ordering
            // from GetCountrySortedList is not kept by the dictionary.
            return CountryCatalog.GetCountrySortedList().ToDictionary(country => country.Name, country => country.Id);
        }

        /// <summary>
        /// Initializes time based value
        /// </summary>
        public void InitTimeBasedValue()
        {
            // A feature whose type is not TimeBased can never keep TimeBased on, so StartHour
            // becomes 12 before the scenes are adjusted.
            if (TimeBasedType != DynadimTimeBased.TimeBased)
            {
                this.TimeBased.Value = false;
            }

            // Works on a clone and writes it back with Copy, so the live schedule changes in one
            // step after sorting.
            var schedule = (ContainerParameter<DynadimmerDualChannelScene>)this.Schedule.Clone();
            foreach (DynadimmerDualChannelScene scene in schedule.Parameters)
            {
                if (TimeBased.Value)
                {
                    // Time-based scenes are all pinned to 1 January 2000, keeping hour and minute
                    // and dropping seconds, so that sorting orders them by time of day only.
                    scene.Time.Value = new DateTime(2000, 1, 1, scene.Time.Value.Hour, scene.Time.Value.Minute, 0);
                    continue;
                }

                DateTime time = scene.Time.Value;
                // Not time based: a scene on day 1 earlier than noon belongs after midnight. For
                // example, 03:00 on day 1 becomes 2 January 03:00 and sorts after 22:00 on 1
                // January. Scenes already on day 2 are left alone.
                if (time.Hour >= 0 && time.Hour < StartHour && time.Day == 1)
                {
                    scene.Time.Value = new DateTime(2000, 1, 2, scene.Time.Value.Hour, scene.Time.Value.Minute, 0);
                }
            }
            // The sort depends on the ordering that DynadimmerDualChannelScene defines, which the
            // day shift above makes follow the overnight sequence.
            schedule.Parameters.Sort();
            this.Schedule.Copy(schedule);

            // Same normalisation as for channel one, applied to the second channel's list.
            var scheduleTwo = (ContainerParameter<DynadimmerDualChannelScene>)this.ScheduleTwo.Clone();
            foreach (DynadimmerDualChannelScene scene in scheduleTwo.Parameters)
            {
                if (TimeBased.Value)
                {
                    scene.Time.Value = new DateTime(2000, 1, 1, scene.Time.Value.Hour, scene.Time.Value.Minute, 0);
                    continue;
                }

                DateTime time = scene.Time.Value;
                if (time.Hour >= 0 && time.Hour < StartHour && time.Day == 1)
                {
                    scene.Time.Value = new DateTime(2000, 1, 2, scene.Time.Value.Hour, scene.Time.Value.Minute, 0);
                }
            }
            scheduleTwo.Parameters.Sort();
            this.ScheduleTwo.Copy(scheduleTwo);
        }

        /// <summary>
        /// Adds scene to end of array.
        /// </summary>
        public void AddScene()
        {
            // The new scene is derived from the current last entry, or from StartHour when the
            // list is empty.
            DynadimmerDualChannelScene last = null;
            if (Schedule.Parameters.Count() > 0)
            {
                last = this.Schedule.Parameters.Last();
            }
            DynadimmerDualChannelScene newScene = new DynadimmerDualChannelScene(this.HasExtendedFadeTime);
            if (last != null)
            {
                // Dim level steps up by 15 and wraps at 100; for example, a last level of 90 gives
                // 105 % 100 = 5.
                newScene.DimLevel.Value = Convert.ToInt32(last.DimLevel.Value + 10 + 5) % 100;
                // One hour after the last scene, so 23:30 on day 1 becomes 00:30 on day 2. The
                // list is not re-sorted here.
                newScene.Time.Value = last.Time.Value.AddHours(1);
                newScene.FadeTime.Value = 0;
            }
            else
            {
                // The first scene of an empty list starts at StartHour on 1 January 2000 at full
                // level, which is 12:00 when the schedule is not time based.
                newScene.Time.Value = new DateTime(2000, 01, 1, StartHour, 0, 0);
                newScene.DimLevel.Value = 100;
                newScene.FadeTime.Value = 0;
            }

            Schedule.Parameters.Add(newScene);
        }

        /// <summary>
        /// Channel two counterpart of AddScene, with the same stepping and wrap rules, appending to
        /// ScheduleTwo.
        /// </summary>
        public void AddSceneTwo()
        {
            DynadimmerDualChannelScene lastTwo = null;
            if (ScheduleTwo.Parameters.Count() > 0)
            {
                lastTwo = this.ScheduleTwo.Parameters.Last();
            }
            DynadimmerDualChannelScene newSceneTwo = new DynadimmerDualChannelScene(this.HasExtendedFadeTime);
            if (lastTwo != null)
            {
                newSceneTwo.DimLevel.Value = Convert.ToInt32(lastTwo.DimLevel.Value + 10 + 5) % 100;
                newSceneTwo.Time.Value = lastTwo.Time.Value.AddHours(1);
                newSceneTwo.FadeTime.Value = 0;
            }
            else
            {
                newSceneTwo.Time.Value = new DateTime(2000, 01, 1, StartHour, 0, 0);
                newSceneTwo.DimLevel.Value = 100;
                newSceneTwo.FadeTime.Value = 0;
            }

            ScheduleTwo.Parameters.Add(newSceneTwo);
        }

        /// <summary>
        /// Sets a new schedule in the model, deleting the old one in the process.
        /// </summary>
        public void NewSchedule()
        {
            // Clearing a clone and copying it back replaces the whole schedule with a single scene
            // in one write.
            var schedule = (ContainerParameter<DynadimmerDualChannelScene>)this.Schedule.Clone();

            schedule.Parameters.Clear();

            DynadimmerDualChannelScene newScene = new DynadimmerDualChannelScene(this.HasExtendedFadeTime);
            // The start hour comes from RandomSource; the level is 50 and there is no fade.
            newScene.Time.Value = new DateTime(2000, 01, 1, RandomSource.GetValue(29), 0, 0);
            newScene.DimLevel.Value = 50;
            newScene.FadeTime.Value = 0;
            schedule.Parameters.Add(newScene);

            this.Schedule.Copy(schedule);
        }

        /// <summary>
        /// Channel two counterpart of NewSchedule; it leaves ScheduleTwo with exactly one scene.
        /// </summary>
        public void NewScheduleTwo()
        {
            var scheduleTwo = (ContainerParameter<DynadimmerDualChannelScene>)this.ScheduleTwo.Clone();

            scheduleTwo.Parameters.Clear();

            DynadimmerDualChannelScene newScene = new DynadimmerDualChannelScene(this.HasExtendedFadeTime);
            newScene.Time.Value = new DateTime(2000, 01, 1, RandomSource.GetValue(29), 0, 0);
            newScene.DimLevel.Value = 50;
            newScene.FadeTime.Value = 0;
            scheduleTwo.Parameters.Add(newScene);

            this.ScheduleTwo.Copy(scheduleTwo);
        }

        /// <summary>
        /// Compares all data from the Device AND config parameters
        /// </summary>
        /// <param name="other">Model to compare</param>
        /// <param name="compareEnable">True if enable state is compared</param>
        /// <param name="compareConfiguration">True if configuration parameters are compared</param>
        /// <returns>True if data is equal, false if not</returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            DynadimmerDualChannelViewModelData otherModel = other as DynadimmerDualChannelViewModelData;

            if (otherModel == null)
            {
                return false;
            }

            // Uses &= rather than returning early, so every selected comparison is evaluated even
            // after a mismatch.
            var equals = this.HasEnabled == otherModel.HasEnabled;

            equals &= this.FeatureVersion == otherModel.FeatureVersion;

            if (compareEnable)
            {
                equals &= this.FeatureEnabled == otherModel.FeatureEnabled;
            }

            if (compareConfiguration)
            {
                equals &= this.HasFadeTime == otherModel.HasFadeTime;

                // StartHour and EndHour are derived from the TimeBased parameter, so these checks
                // compare that flag indirectly.
                equals &= this.StartHour == otherModel.StartHour;

                equals &= this.EndHour == otherModel.EndHour;

                equals &= this.TimeBasedType == otherModel.TimeBasedType;

                equals &= this.HasOverride == otherModel.HasOverride;

                equals &= this.FillStartOfGraph == otherModel.FillStartOfGraph;

                // All parameters are compared except MinDimLevel, so two models that differ only
                // in minimum dim level count as equal here.
                equals &= ParametersAreEqualExcept(
                    new List<string>()
                        {
                            DynadimmerDualChannelParameters.MinDimLevel
                        },
                    otherModel);
            }

            return equals;
        }

        /// <summary>
        /// Copies the DynadimmerDualChannelViewModelData model into the current instance.
        /// </summary>
        /// <param name="model">Data to be copied into this model.</param>
        public override void Copy(FeatureViewModel model)
        {
            // Any other view model type is rejected with an exception rather than being partly
            // copied.
            var modelData = model as DynadimmerDualChannelViewModelData;
            if (modelData == null)
            {
                throw new ArgumentException(ExceptionStrings.ViewModel_ModelTypeIsInvalid);
            }

            // Only these three plain properties are copied here; HasFadeTime, scene counts and the
            // channel flags stay as they are.
            FillStartOfGraph = modelData.FillStartOfGraph;

            HasOverride = modelData.HasOverride;

            TimeBasedType = modelData.TimeBasedType;

            base.Copy(modelData); // Must be last

            // Raised after base.Copy, so listeners see the fully copied state.
            base.InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Extended Equals. Includes all data but not the feature data which is in the base class.
        /// </summary>
        /// <param name="other">Object to compare</param>
        /// <returns>Object equals all data</returns>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            DynadimmerDualChannelViewModelData featureModel = other as DynadimmerDualChannelViewModelData;
            if (featureModel == null)
            {
                return false;
            }

            // Compares plain settings only; parameter values such as the schedules are not part of
            // this check.
            bool extendedEquals = this.HasFadeTime == featureModel.HasFadeTime
                                  && this.TimeBasedType == featureModel.TimeBasedType
                                  && this.HasOverride == featureModel.HasOverride
                                  && this.FillStartOfGraph == featureModel.FillStartOfGraph
                                  && this.StartHour == featureModel.StartHour
                                  && this.EndHour == featureModel.EndHour;

            return extendedEquals;
        }

        /// <summary>
        /// Initializes all parameters in the parameter dictionary.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Each scalar entry receives its key, a localized label and a value from RandomSource.
            // The two schedule containers are keyed separately so that each channel has its own
            // scene list.
            Parameters = new Dictionary<string, Parameter>
            {
                        {
                            DynadimmerDualChannelParameters.MidnightOffset,
                            new Parameter<int>(
                                DynadimmerDualChannelParameters.MidnightOffset,
                                Strings.LocalizedText01, true,
                                (ulong)RandomSource.GetValue(93), false)
                                {
                                    Unit = FeatureGenericStrings.ViewModel_Minutes
                                }
                        },
                        {
                            DynadimmerDualChannelParameters.TimeBased,
                            new Parameter<bool>(
                                DynadimmerDualChannelParameters.TimeBased,
                                Strings.LocalizedText08, true,
                                (ulong)RandomSource.GetValue(93), false)
                        },

                        {
                            DynadimmerDualChannelParameters.MinDimLevel,
                            new Parameter<int>(
                                DynadimmerDualChannelParameters.MinDimLevel,
                                Strings.LocalizedText02, true,
                                (ulong)RandomSource.GetValue(93), false)
                                {
                                    Unit = FeatureGenericStrings.ViewModel_Percentage
                                }
                        },
                        {
                            DynadimmerDualChannelParameters.ChannelOneSchedule,
                            new ContainerParameter<DynadimmerDualChannelScene>(DynadimmerDualChannelParameters.ChannelOneSchedule,
                                "")
                        },
                        {
                            DynadimmerDualChannelParameters.ChannelTwoSchedule,
                            new ContainerParameter<DynadimmerDualChannelScene>(DynadimmerDualChannelParameters.ChannelTwoSchedule,
                                "")
                        },
                        {
                            DynadimmerDualChannelParameters.Override,
                            new Parameter<bool>(
                                DynadimmerDualChannelParameters.Override,
                                Strings.LocalizedText03, true,
                                (ulong)RandomSource.GetValue(93), false)
                        },
            };
        }
        #endregion
    }
}
