using System.Linq;

using System.Collections.Generic;

using FeatureGenerics.ViewModel;

using FeatureGenerics;

namespace FeatureClo
{
    /// <summary>
    /// Settings for the CLO-Lite feature: maximum working hours and initial power level, from which
    /// a linear schedule of 16 scenes is built and against which a device schedule is checked.
    /// </summary>
    public class CloLiteViewModelData : FeatureViewModel
    {
        #region Constants

        private const int STEP_VALUE = 1000; // This is a constant for the CLO-Lite
        private const int NUMBER_OF_SCENES = 16; // This is a constant for the CLO-Lite
        private const int MIN_MAX_WORKING_HOURS = 0; // This is a constant for the CLO-Lite
        private const int MAX_MAX_WORKING_HOURS = 120000; //This is a constant to set the maximum value for a range.
        private const int DEFAULT_MAX_WORKING_HOURS = 64000; //This is a constant to set the default value.
        private const int MIN_INITIAL_POWER_LEVEL = 1; // This is a constant for the CLO-Lite
        private const int MAX_INITIAL_POWER_LEVEL = 100; // This is a constant for the CLO-Lite
        private const int DEFAULT_INITIAL_POWER_LEVEL = 80; // This is a constant for the CLO-Lite

        #endregion
        
        #region Initialize

        public CloLiteViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            _enabled = false;
            StepValue = STEP_VALUE;
            InitializeParameterDictionary();
            MaximumWorkingHours.Min = MIN_MAX_WORKING_HOURS;
            MaximumWorkingHours.Max = MAX_MAX_WORKING_HOURS;
            MaximumWorkingHours.Value = DEFAULT_MAX_WORKING_HOURS;
            InitialPowerLevel.Min = MIN_INITIAL_POWER_LEVEL;
            InitialPowerLevel.Max = MAX_INITIAL_POWER_LEVEL;
            InitialPowerLevel.Value = DEFAULT_INITIAL_POWER_LEVEL;
        }

        /// <summary>
        /// For making a copy
        /// </summary>
        /// <param name="model"></param>
        private CloLiteViewModelData(CloLiteViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            StepValue = model.StepValue;
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public int StepValue { get; set; }

        public Parameter<int> MaximumWorkingHours
        {
            get { return (Parameter<int>)base.Parameters[ParameterKeys.MaximumWorkingHoursKey]; }
        }

        public Parameter<int> InitialPowerLevel
        {
            get { return (Parameter<int>)base.Parameters[ParameterKeys.InitialPowerLevelKey]; }
        }

        public ContainerParameter<CLOScene> GenerateSchedule()
        {
            // The range maxima go in as the schedule bounds and the current values as the start
            // level and end hours; for example the defaults give a schedule starting at 80 percent
            // and ending at 64000 hours.
            var schedule = CloUtility.GetLineairSchedule(StepValue,
                    MaximumWorkingHours.Max,
                    InitialPowerLevel.Max,
                    NUMBER_OF_SCENES,
                    InitialPowerLevel.Value,
                    InitialPowerLevel.Max,
                    MaximumWorkingHours.Value);
            // Clip is applied here and again in SetSchedule, so both sides of the comparison are
            // shaped the same way.
            schedule.Clip();
            return schedule;
        }

        /// <summary>
        /// Takes the hours from the last scene and the power level from the first, then marks both
        /// settings correct only if the device schedule equals the linear one rebuilt from those
        /// two values.
        /// </summary>
        public void SetSchedule(ContainerParameter<CLOScene> schedule)
        {
            // To prevent the schedule is 'empty'
            if (!schedule.Parameters.Any())
            {
                // An empty schedule sets both values to zero, which is below the initial power
                // level minimum of 1, and flags both settings incorrect.
                MaximumWorkingHours.Value = 0;
                InitialPowerLevel.Value = 0;
                SetInputIncorrect();
            }
            else
            {
                MaximumWorkingHours.Value = schedule.Parameters.Last().WorkingHours.Value; // set the maximum working hours, this will change the schedule
                InitialPowerLevel.Value = schedule.Parameters.First().DimLevel.Value;

                // then compare it to the linear one (it is possible the schedule is not linear)
                var correctSchedule = CloUtility.GetLineairSchedule(STEP_VALUE,
                        MAX_MAX_WORKING_HOURS,
                        MAX_INITIAL_POWER_LEVEL,
                        NUMBER_OF_SCENES,
                        InitialPowerLevel.Value,
                        MAX_INITIAL_POWER_LEVEL,
                        MaximumWorkingHours.Value);
                correctSchedule.Clip();
                // Duplicates are removed only on this side before the comparison, so a device
                // schedule that still holds repeated scenes compares unequal.
                correctSchedule = CloUtility.RemoveDuplicateScenes(correctSchedule);

                if (schedule.Equals(correctSchedule))
                {
                    SetInputCorrect();
                }
                else
                {
                    SetInputIncorrect();
                }
            }
        }

        public override object Clone()
        {
            return new CloLiteViewModelData(this);
        }

        /// <summary>
        /// The enabled flag is never compared, whatever compareEnable says; any other model type
        /// returns false.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // CLO lite has no enable

            var m = other as CloLiteViewModelData;
            if (m == null)
            {
                return false;
            }

            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Throws ArgumentException when the model is not a CloLiteViewModelData.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            var m = model as CloLiteViewModelData;
            if (m == null)
            {
                throw new System.ArgumentException("Model is not a CloViewModel");
            }

            StepValue = m.StepValue;

            // Don't write the Enabled property: that influences the render checkbox 
            // for this feature, and if this CLO was in fact turned off in the 
            // project file, but this LT license doesn't have the feature, it should 
            // show the checkbox as Unchecked (because it's not licensed for this 
            // product on this luminaire), thus we cannot 'preset' the enabled flag.

            base.Copy(m);

            // Raised even when nothing changed, so the view refreshes after copying.
            InvokeViewModelChanged(false); // When a property is one time set to the same value,.. the view isn't getting an notification, causing the display not updated.
        }

        /// <summary>
        /// Sealed because the constructors call it; the keys must match the ones the property
        /// getters read, or those getters throw KeyNotFoundException.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter> {
                {
                    ParameterKeys.MaximumWorkingHoursKey, new Parameter<int>(ParameterKeys.MaximumWorkingHoursKey, Strings.CloLiteMaximumWorkingHoursReadableName, true, (ulong)NumericConstants.mx(8), false)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Hours
                    }
                },
                {
                    ParameterKeys.InitialPowerLevelKey, new Parameter<int>(ParameterKeys.InitialPowerLevelKey, Strings.CloLiteInitialPowerLevelReadableName, true, (ulong)NumericConstants.mx(8), false)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Percentage
                    }
                }
            };
        }

        /// <summary>
        /// Both parameters get the same warning, as the schedule is judged as a whole.
        /// </summary>
        private void SetInputIncorrect()
        {
            MaximumWorkingHours.Status = ParameterStatus.Warning;
            MaximumWorkingHours.StatusMessage = Strings.CLOLiteIncorrectSchedule;
            InitialPowerLevel.Status = ParameterStatus.Warning;
            InitialPowerLevel.StatusMessage = Strings.CLOLiteIncorrectSchedule;
        }

        private void SetInputCorrect()
        {
            // Reset the warning (when user fixed the input)
            MaximumWorkingHours.Status = ParameterStatus.OK;
            MaximumWorkingHours.StatusMessage = string.Empty;
            InitialPowerLevel.Status = ParameterStatus.OK;
            InitialPowerLevel.StatusMessage = string.Empty;
        }

        #endregion
    }
}
