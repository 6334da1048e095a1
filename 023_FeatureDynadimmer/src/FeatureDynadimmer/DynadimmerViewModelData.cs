/*
 * Holds the settings of a dimming-schedule feature: four scalar parameters plus a container of
 * scenes, all stored in the Parameters dictionary and read back through typed casting properties.
 * The constructors build that dictionary before any parameter is touched and attach the scene
 * validation and correction delegates. InitTimeBasedValue, AddScene and NewSchedule edit the
 * schedule, either on a clone that is copied back or directly on the live list.
 * EqualsViewModelFromDevice and ExtendedEquals compare capability flags, and the first may also
 * compare parameter values; when TwBasedType is Cct, both also compare HasCctPower.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using DeviceLayerInterface;

namespace FeatureDynadimmer
{
    public class DynadimmerViewModelData : FeatureViewModel
    {
        public int MaxNumberOfScenes { get; set; }

        public int NumberOfScenes { get; set; }

        public bool HasFadeTime { get; set; }

        public DynadimExtendedFadeTime HasExtendedFadeTime { get; set; }

        public bool HasCctPower { get; set; }

        public DynadimTimeBased TimeBasedType { get; set; }

        public DynadimTwBased TwBasedType { get; set; }

        public bool HasOverride { get; set; }

        public bool OverrideHandledByInterfaceSelection { get; set; }

        public bool FillStartOfGraph { get; set; }

        public bool ClipToMinDimLevel { get; set; }

        /// <summary>
        /// With TimeBased set, the graph window runs from 0 to 24. Otherwise it runs from 12 to 12,
        /// and InitTimeBasedValue moves morning times onto day 2 to fit that window.
        /// </summary>
        public int StartHour => TimeBased.Value ? TIME_BASED_START_HOUR : NOT_TIME_BASED_START_HOUR;

        public int EndHour => TimeBased.Value ? TIME_BASED_END_HOUR : NOT_TIME_BASED_END_HOUR;

        /// <summary>
        /// These accessors cast entries of the dictionary. They throw if
        /// InitializeParameterDictionary has not run yet or if an entry holds a different Parameter
        /// type.
        /// </summary>
        public Parameter<int> MidnightOffset => (Parameter<int>)Parameters[DynadimParameters.MidnightOffset];

        public Parameter<bool> OverrideEnabled => (Parameter<bool>)Parameters[DynadimParameters.Override];

        public Parameter<bool> TimeBased => (Parameter<bool>)Parameters[DynadimParameters.TimeBased];

        public Parameter<int> MinDimLevel => (Parameter<int>)Parameters[DynadimParameters.MinDimLevel];

        public ContainerParameter<DynadimScene> Schedule => (ContainerParameter<DynadimScene>)Parameters[DynadimParameters.Schedule];

        internal bool CopyFlag { get; set; }

        public const int TIME_BASED_START_HOUR = 0;

        public const int TIME_BASED_END_HOUR = 24;

        public const int NOT_TIME_BASED_START_HOUR = 12;

        public const int NOT_TIME_BASED_END_HOUR = 12;

        const int DEFAULT_MAX_NUMBER_OF_SCENES = 5;

        /// <summary>
        /// InitializeParameterDictionary must run before the Min, Max and Value assignments below,
        /// because each of those goes through the dictionary lookups.
        /// </summary>
        public DynadimmerViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            FillStartOfGraph = true;
            TwBasedType = default(DynadimTwBased);
            TimeBasedType = DynadimTimeBased.Time;

            HasOverride = false;
            OverrideHandledByInterfaceSelection = false;

            ClipToMinDimLevel = false;

            ValidateModelDelegate = DynadimmerScheduleRules.ApplySceneRules;
            CorrectModelDelegate = DynadimmerScheduleRules.SortAndClipScenes;

            InitializeParameterDictionary();
            _enabled = false;
            MaxNumberOfScenes = DEFAULT_MAX_NUMBER_OF_SCENES;

            // The midnight offset is limited to 0–59 minutes and the minimum dim level to 0–100
            // percent, both starting at 0.
            MidnightOffset.Min = 0;
            MidnightOffset.Max = 59;
            MidnightOffset.Value = 0;

            TimeBased.Value = false;

            MinDimLevel.Min = 0;
            MinDimLevel.Max = 100;
            MinDimLevel.Value = 0;

            OverrideEnabled.Value = false;
        }

        /// <summary>
        /// Used only by Clone. The plain properties are copied one by one, and a fresh dictionary
        /// gives the clone its own Parameter instances before base.Copy fills them from the source.
        /// </summary>
        private DynadimmerViewModelData(DynadimmerViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            FillStartOfGraph = model.FillStartOfGraph;
            HasFadeTime = model.HasFadeTime;
            HasExtendedFadeTime = model.HasExtendedFadeTime;
            HasCctPower = model.HasCctPower;
            ClipToMinDimLevel = model.ClipToMinDimLevel;
            TimeBasedType = model.TimeBasedType;
            TwBasedType = model.TwBasedType;
            HasOverride = model.HasOverride;
            OverrideHandledByInterfaceSelection = model.OverrideHandledByInterfaceSelection;
            NumberOfScenes = model.NumberOfScenes;
            MaxNumberOfScenes = model.MaxNumberOfScenes;
            CopyFlag = model.CopyFlag;
            ValidateModelDelegate = DynadimmerScheduleRules.ApplySceneRules;
            CorrectModelDelegate = DynadimmerScheduleRules.SortAndClipScenes;
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public override object Clone()
        {
            return new DynadimmerViewModelData(this);
        }

        /// <summary>
        /// Maps each catalog record's Label to its Level. ToDictionary throws ArgumentException if
        /// two records share a label.
        /// </summary>
        public Dictionary<string, int> GetCountryList()
        {
            var copy = FeatureRecordCatalog.BuildRecords();
            return copy.ToDictionary(country => country.Label, country => country.Level);
        }

        /// <summary>
        /// Forces TimeBased off for any TimeBasedType other than Time, then normalises scene times
        /// on a cloned schedule and copies the result back in one step.
        /// </summary>
        public void InitTimeBasedValue()
        {
            if (TimeBasedType != DynadimTimeBased.Time)
            {
                TimeBased.Value = false;
            }

            ContainerParameter<DynadimScene> temp = (ContainerParameter<DynadimScene>)((Parameter)Schedule).Clone();
            foreach (DynadimScene val in temp.Parameters)
            {
                DateTime time = val.Time.Value;
                // In time-based mode every scene is placed on day 1 and its seconds are dropped.
                // Otherwise, with StartHour at 12, a day-1 scene at 03:00 moves to day 2, so
                // ordering by time places it after a 20:00 day-1 scene.
                if (TimeBased.Value)
                {
                    val.Time.Value = new DateTime(1, 1, 1, time.Hour, time.Minute, 0);
                }
                else if (time.Hour < StartHour && time.Day == 1)
                {
                    val.Time.Value = new DateTime(1, 1, 2, time.Hour, time.Minute, 0);
                }
            }
            // The sort relies on DynadimScene's own ordering. The sorted clone then replaces the
            // live schedule through Copy.
            temp.Parameters.Sort();
            ((Parameter)Schedule).Copy(temp);
        }

        /// <summary>
        /// Appends one scene whose values are derived from the last scene in list order, or uses
        /// fixed defaults when the schedule is empty.
        /// </summary>
        public void AddScene()
        {
            DynadimScene defaultScene = new DynadimScene(TwBasedType, HasExtendedFadeTime);
            int numberOfTimeBasedScenes = Schedule.Parameters.Count;
            if (numberOfTimeBasedScenes > 0)
            {
                // Any existing scene whose CctPower is 5 is reset to -1 before the new scene is
                // added.
                foreach (var val in Schedule.Parameters)
                {
                    DynadimScene i = val;
                    if (i.CctPower.Value == 5)
                    {
                        i.CctPower.Value = -1;
                    }
                }
                DynadimScene prevTb = Enumerable.Last(Schedule.Parameters);
                // The dim level steps up by 10 and wraps modulo 100. For example, a last level of
                // 95 gives 105 % 100 = 5, and 90 gives 0.
                defaultScene.DimLevel.Value = Convert.ToInt32(prevTb.DimLevel.Value + 10) % 100;
                // Adding one hour can cross midnight: a 23:30 scene on day 1 produces 00:30 on day
                // 2.
                defaultScene.Time.Value = prevTb.Time.Value.AddHours(1);
            }
            else
            {
                // An empty schedule starts at StartHour on day 1 at full level, for example 12:00
                // when TimeBased is off.
                defaultScene.Time.Value = new DateTime(1, 1, 1, StartHour, 0, 0);
                defaultScene.DimLevel.Value = 100;
            }
            defaultScene.FadeTime.Value = 0;
            if (TwBasedType == DynadimTwBased.Cct)
            {
                defaultScene.CctPower.Value = -1;
            }
            Schedule.Parameters.Add(defaultScene);
        }

        /// <summary>
        /// Replaces the whole schedule with a single scene at 20:00 on day 1, 67 percent, zero
        /// fade, and CctPower -1 in Cct mode. Cloning keeps the container's own settings while its
        /// scene list is cleared.
        /// </summary>
        public void NewSchedule()
        {
            DynadimScene tb;
            ContainerParameter<DynadimScene> newScheduleClone = (ContainerParameter<DynadimScene>)((Parameter)Schedule).Clone();
            newScheduleClone.Parameters.Clear();
            tb = new DynadimScene(TwBasedType, HasExtendedFadeTime);
            tb.Time.Value = new DateTime(1, 1, 1, 20, 0, 0);
            tb.DimLevel.Value = 67;
            tb.FadeTime.Value = 0;
            if (TwBasedType == DynadimTwBased.Cct)
            {
                tb.CctPower.Value = -1;
            }
            newScheduleClone.Parameters.Add(tb);
            ((Parameter)Schedule).Copy(newScheduleClone);
        }

        /// <summary>
        /// Returns false for any other view model type. HasEnabled and FeatureVersion are always
        /// compared, while the enabled state and the configuration are compared only on request.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            DynadimmerViewModelData dynaOther = other as DynadimmerViewModelData;
            if (dynaOther is null)
            {
                return false;
            }
            bool result = HasEnabled == dynaOther.HasEnabled;
            result &= FeatureVersion == dynaOther.FeatureVersion;

            if (compareEnable)
            {
                result &= FeatureEnabled == dynaOther.FeatureEnabled;
            }

            if (compareConfiguration)
            {
                // This model's TwBasedType picks the branch, and the other model's TwBasedType is
                // not compared. Comparing StartHour and EndHour amounts to comparing the TimeBased
                // values.
                if (TwBasedType == DynadimTwBased.Cct)
                {
                    result &= HasCctPower == dynaOther.HasCctPower;
                    result &= HasFadeTime == dynaOther.HasFadeTime;
                    result &= TimeBasedType == dynaOther.TimeBasedType;
                    result &= HasOverride == dynaOther.HasOverride;
                    result &= FillStartOfGraph == dynaOther.FillStartOfGraph;
                    result &= StartHour == dynaOther.StartHour;
                    result &= EndHour == dynaOther.EndHour;
                    // MinDimLevel is left out, so a differing minimum level alone never makes the
                    // models unequal.
                    result &= ParametersAreEqualExcept(new List<string> { DynadimParameters.MinDimLevel }, dynaOther);
                }
                else
                {
                    result &= HasFadeTime == dynaOther.HasFadeTime;
                    result &= TimeBasedType == dynaOther.TimeBasedType;
                    result &= HasOverride == dynaOther.HasOverride;
                    result &= FillStartOfGraph == dynaOther.FillStartOfGraph;
                    result &= StartHour == dynaOther.StartHour;
                    result &= EndHour == dynaOther.EndHour;
                    result &= ParametersAreEqualExcept(new List<string> { DynadimParameters.MinDimLevel }, dynaOther);
                }
            }

            return result;
        }

        /// <summary>
        /// Throws ArgumentException with a looked-up message for any other type. Only three local
        /// flags are copied here; the others, such as HasFadeTime, keep their current values. The
        /// base copy and the change notification follow.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            if (!(model is DynadimmerViewModelData dynaOther))
            {
                throw new ArgumentException(StringTableLoader.LookupString(6843));
            }

            FillStartOfGraph = dynaOther.FillStartOfGraph;
            TimeBasedType = dynaOther.TimeBasedType;
            HasOverride = dynaOther.HasOverride;
            base.Copy(dynaOther);
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Compares the same capability flags and graph window as the configuration branch of
        /// EqualsViewModelFromDevice, but neither parameter values nor enablement.
        /// </summary>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            DynadimmerViewModelData dynaOther = other as DynadimmerViewModelData;
            if (dynaOther is null)
            {
                return false;
            }

            bool result;
            if (TwBasedType == DynadimTwBased.Cct)
            {
                result = HasFadeTime == dynaOther.HasFadeTime &&
                         HasCctPower == dynaOther.HasCctPower &&
                         TimeBasedType == dynaOther.TimeBasedType &&
                         HasOverride == dynaOther.HasOverride;
            }
            else
            {
                result = HasFadeTime == dynaOther.HasFadeTime &&
                         TimeBasedType == dynaOther.TimeBasedType &&
                         HasOverride == dynaOther.HasOverride;
            }
            result &= FillStartOfGraph == dynaOther.FillStartOfGraph &&
                  StartHour == dynaOther.StartHour &&
                  EndHour == dynaOther.EndHour;

            return result;
        }

        /// <summary>
        /// Both constructors call this, and each call replaces the whole dictionary, discarding any
        /// earlier parameter objects and their values.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>()
            {
                {
                    DynadimParameters.MidnightOffset,
                    new Parameter<int>(DynadimParameters.MidnightOffset, Strings.LocalizedString01, true, 5, false)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Minutes
                    }
                },
                {
                    DynadimParameters.TimeBased,
                    new Parameter<bool>(DynadimParameters.TimeBased, Strings.LocalizedString09, true, 5, false)
                },
                {
                    DynadimParameters.MinDimLevel,
                    new Parameter<int>(DynadimParameters.MinDimLevel, Strings.LocalizedString02, true, 5, false)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Percentage
                    }
                },
                {
                    DynadimParameters.Schedule,
                    new ContainerParameter<DynadimScene>(DynadimParameters.Schedule, "")
                },
                {
                    DynadimParameters.Override,
                    new Parameter<bool>(DynadimParameters.Override, Strings.LocalizedString03, true, 5, false)
                }
            };
        }
    }
}
