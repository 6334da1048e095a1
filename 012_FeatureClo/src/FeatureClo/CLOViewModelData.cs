/*
 * View model for a CLO schedule: three integer limits (step value, maximum burning hours, maximum
 * dim level) plus one container of CLOScene entries stored under ScheduleKey. Schedule edits
 * either replace the whole scene list with one built by CloUtility or insert a scene. They then
 * run ValidateAndCorrect, which uses the validate and correct delegates set in both constructors.
 * Cloning goes through a private copy constructor. Comparison against a model read from a device
 * removes duplicate scenes from a clone first, so this instance's schedule is left as it is.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;

namespace FeatureClo
{
    public class CLOViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Upper bound on the scene count. AddScene silently does nothing once the schedule already
        /// holds this many scenes.
        /// </summary>
        private const int MAX_NR_OF_SCENES = 16;

        public CLOViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            _enabled = false;
            // Must run before anything reads Schedule, because that property casts the dictionary
            // entry created here.
            InitializeParameterDictionary();
            MaxBurningHours = NumericConstants.mx(9);
            ValidateModelDelegate = ScheduleValidator.EnforceSceneLimit;
            MaxDimLevel = NumericConstants.mx(10);
            CorrectModelDelegate = ScheduleValidator.NormalizeScenes;
            StepValue = NumericConstants.mx(11);
        }

        /// <summary>
        /// Used by Clone. It rebuilds the dictionary and delegates for the new instance and copies
        /// the three limits before base.Copy brings over the rest.
        /// </summary>
        private CLOViewModelData(CLOViewModelData model) :
            base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            StepValue = model.StepValue;
            MaxDimLevel = model.MaxDimLevel;
            ValidateModelDelegate = ScheduleValidator.EnforceSceneLimit;
            InitializeParameterDictionary();
            MaxBurningHours = model.MaxBurningHours;
            CorrectModelDelegate = ScheduleValidator.NormalizeScenes;
            // This calls the base implementation directly, so the override below, with its change
            // notification, does not run during cloning.
            base.Copy(model);
        }
        
        #region Auto Properties
        
        public int StepValue { get; set; }
        
        public int MaxBurningHours { get; set; }
        
        public int MaxDimLevel { get; set; }
        
        #endregion
        
        #region Convenience Properties
        
        public int MaxNumberOfScenes => MAX_NR_OF_SCENES;

        public ContainerParameter<CLOScene> Schedule
        {
            // The cast only succeeds while the entry is the ContainerParameter<CLOScene> put there
            // by InitializeParameterDictionary.
            get => (ContainerParameter<CLOScene>)this.Parameters[ParameterKeys2.ScheduleKey];
        }

        public CloScheduleGraphLine ScheduleGraphLine
        {
            get
            {
                // Only version 1 maps to Default; every other version, including 0, maps to
                // OldLine.
                switch (this.FeatureVersion)
                {
                    case 1:
                        return CloScheduleGraphLine.Default;
                    default:
                        return CloScheduleGraphLine.OldLine;
                }
            }
        }
        #endregion
        
        public override object Clone()
        {
            return new CLOViewModelData(this);
        }

        public void AddScene(int selectedScene)
        {
            if (this.Schedule.Parameters.Count < MAX_NR_OF_SCENES)
            {
                // With no scenes, the list becomes a one-scene linear schedule and selectedScene
                // is ignored. This path returns before validation and the change notification.
                if (this.Schedule.Parameters.Count == 0)
                {
                    var ls = CloUtility.GetLineairSchedule(this.StepValue, this.MaxBurningHours, this.MaxDimLevel, 1, NumericConstants.mx(10), NumericConstants.mx(10), this.MaxBurningHours);

                    this.Schedule.Parameters = ls.Parameters;
                    return;
                }
                
                var scene = new CLOScene(this.StepValue, this.MaxBurningHours, this.MaxDimLevel);

                int dimValue;
                int workingHours;
                
                // True when a scene follows the selected one. The new scene takes the integer
                // average of both neighbours, e.g. dim levels 100 and 50 give 75, and hours 1000
                // and 3001 give 2000, since the division truncates.
                if (this.Schedule.Parameters.Count >= selectedScene + 2)
                {
                    dimValue = (this.Schedule.Parameters[selectedScene].DimLevel.Value +
                                this.Schedule.Parameters[selectedScene + 1].DimLevel.Value) / 2;

                    workingHours = (this.Schedule.Parameters[selectedScene].WorkingHours.Value +
                                    this.Schedule.Parameters[selectedScene + 1].WorkingHours.Value) / 2;

                    scene.DimLevel.Value = dimValue;
                    scene.WorkingHours.Value = workingHours;
                }
                else
                {
                    // The selected scene is the last one, so its dim level is copied and the hours
                    // are moved past it by a fixed offset. selectedScene must be a valid index
                    // here, or the indexer throws.
                    scene.DimLevel.Value = this.Schedule.Parameters[selectedScene].DimLevel.Value;
                    scene.WorkingHours.Value = this.Schedule.Parameters[selectedScene].WorkingHours.Value + NumericConstants.mx(21);
                }
                // The new scene goes directly after the selected one, keeping the scene order.
                this.Schedule.Parameters.Insert(selectedScene + 1, scene);
            
                this.ValidateAndCorrect();
                this.InvokeViewModelChanged(false);
            }
        }

        public void NewSchedule(int numberOfScenes, int startLevel, int stopLevel, int maxWorkHours)
        {
            // Replaces every existing scene. Unlike AddScene, neither this method nor
            // DefaultSchedule raises the change notification itself.
            var schedule = CloUtility.GetLineairSchedule(this.StepValue, this.MaxBurningHours, this.MaxDimLevel, numberOfScenes, startLevel, stopLevel, maxWorkHours);
            
            this.Schedule.Parameters = schedule.Parameters;
            this.ValidateAndCorrect();
        }

        public void DefaultSchedule()
        {
            var schedule = CloUtility.GetDefaultSchedule(this.StepValue, this.MaxBurningHours, this.MaxDimLevel);
            
            this.Schedule.Parameters = schedule.Parameters;
            this.ValidateAndCorrect();
        }
        
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var otherOfType = other as CLOViewModelData;

            if (otherOfType == null)
            {
                return false;
            }
            
            // Works on a clone so the deduplicated schedule never replaces this instance's own
            // container.
            var selfClone = (CLOViewModelData) this.Clone();

            selfClone.Parameters[ParameterKeys2.ScheduleKey] =  CloUtility.RemoveDuplicateScenes(this.Schedule);

            // The comparison is run from the other model's side, with the deduplicated clone as
            // the argument.
            return otherOfType.EqualsWithParams(selfClone, compareEnable, compareConfiguration);
        }

        public override void Copy(FeatureViewModel model)
        {
            var typedModel = model as CLOViewModelData;

            if (typedModel == null)
            {
                throw new ArgumentException("model ({0}) is not of type CLOViewModelData");
            }
            
            // Copies the three limits before base.Copy, then notifies listeners with false, as
            // AddScene does.
            this.StepValue = typedModel.StepValue;
            this.MaxBurningHours = typedModel.MaxBurningHours;
            
            
            this.MaxDimLevel = typedModel.MaxDimLevel;
            base.Copy(typedModel);

            this.InvokeViewModelChanged(false);
        }

        public override bool ExtendedEquals(FeatureViewModel other)
        {
            var o = other as CLOViewModelData;

            if (o == null)
            {
                return false;
            }

            if (this.StepValue != o.StepValue)
            {
                return false;
            }

            if (this.MaxBurningHours != o.MaxBurningHours)
            {
                return false;
            }

            // Only the three limits are compared here, and models of any other type are never
            // equal.
            return this.MaxDimLevel == o.MaxDimLevel;
        }

        /// <summary>
        /// Sealed, so the calls from both constructors always run this body. Each call discards the
        /// previous dictionary and its scenes.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            this.Parameters = new Dictionary<string, Parameter>()
            {
                { ParameterKeys2.ScheduleKey, new ContainerParameter<CLOScene>(ParameterKeys2.ScheduleKey, "") },
            };
        }
    }
}
