namespace FeatureCloDualChannel
{
    using System;
    using System.Collections.Generic;
    using FeatureClo;
    using FeatureGenerics.Validator;
    using FeatureGenerics.ViewModel;
    using Utility;

    /// <summary>
    /// CloDualChannelViewModelData model to store CLO DualChannel information.
    /// </summary>
    public class CloDualChannelViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Represents the minimum number of channels supported.
        /// </summary>
        private const int MIN_NUMBER_CHANNELS_SUPPORTED = 1;
        /// <summary>
        /// Represents the maximum number of channels supported.
        /// </summary>
        private const int MAX_NUMBER_CHANNELS_SUPPORTED = 2;
        /// <summary>
        /// Default maximum number for active channels
        /// </summary>
        private const int DEFAULT_MAX_NUMBER_ACTIVE_CHANNELS = 2;
        /// <summary>
        /// Defines the maximum number of scenes in a schedule.
        /// </summary>
        private const int MAX_NR_OF_SCENES = 16;

        /// <summary>
        /// Initializes a new instance of the <see cref="CloDualChannelViewModelData" /> class.
        /// </summary>
        public CloDualChannelViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // New models start disabled, with both limits at 100 and a step of 1.
            this._enabled = false;
            this.MaxDimLevel = 100;
            this.MaxBurningHours = 100;
            this.StepValue = 1;
            // The validate and correct delegates are set here and again in the cloning
            // constructor, so clones validate the same way.
            this.ValidateModelDelegate = new ViewModelValidator.ValidateModel(CloDualChannelValidator.ValidateSchedules);
            this.CorrectModelDelegate = new ViewModelValidator.CorrectModel(CloDualChannelValidator.ValidateScheduleSettings);
            this.InitializeParameterDictionary();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CloDualChannelViewModelData" /> class.
        /// </summary>
        /// <param name="model">The original model to clone</param>
        private CloDualChannelViewModelData(CloDualChannelViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // The limits are copied before InitializeParameterDictionary and base.Copy, so the
            // clone carries them when the parameters are filled from the source.
            this.StepValue = model.StepValue;
            this.MaxBurningHours = model.MaxBurningHours;
            this.MaxDimLevel = model.MaxDimLevel;
            this.ValidateModelDelegate = new ViewModelValidator.ValidateModel(CloDualChannelValidator.ValidateSchedules);
            this.CorrectModelDelegate = new ViewModelValidator.CorrectModel(CloDualChannelValidator.ValidateScheduleSettings);

            // Fresh empty containers are created first, and base.Copy then fills them from the
            // source. This constructor calls base.Copy, not the override, so no change event fires
            // while cloning.
            this.InitializeParameterDictionary();
            base.Copy(model);
        }

        /// <summary>
        /// Gets or sets the configured StepValue as defined in the device layout
        /// </summary>
        public int StepValue { get; set; }

        /// <summary>
        /// Gets or sets the max burning hours
        /// </summary>
        public int MaxBurningHours { get; set; }

        /// <summary>
        /// Gets or sets the max dim level
        /// </summary>
        public int MaxDimLevel { get; set; }

        /// <summary>
        /// Gets the ChannelOne Schedule.
        /// </summary>
        /// <value>The ChannelOne Schedule.</value>
        public ContainerParameter<CLOScene> ChannelOneSchedule
        {
            get
            {
                // Throws if the dictionary no longer holds this key or holds another parameter
                // type under it.
                return (ContainerParameter<CLOScene>)this.Parameters[FeatureSet.CloDualChannel.ChannelOneSettings];
            }
        }

        /// <summary>
        /// Gets the ChannelTwo Schedule.
        /// </summary>
        /// <value>The ChannelTwo Schedule.</value>
        public ContainerParameter<CLOScene> ChannelTwoSchedule
        {
            get
            {
                return (ContainerParameter<CLOScene>)this.Parameters[FeatureSet.CloDualChannel.ChannelTwoSettings];
            }
        }

        #region clone / copy

        /// <summary>
        /// Clone this CloDualChannelViewModelData object.
        /// </summary>
        /// <returns>A cloned CloDualChannelViewModelData object.</returns>
        public override object Clone()
        {
            return new CloDualChannelViewModelData(this);
        }
        #endregion

        /// <summary>
        /// Adds a scene.
        /// </summary>
        /// <param name="selectedScene">The selected scene.</param>
        public void AddScene(int selectedScene)
        {
            int newDimLevel;
            int newWorkHours;
            int sceneCount = this.ChannelOneSchedule.Parameters.Count;

            // Once the schedule holds MAX_NR_OF_SCENES (16) scenes, the call does nothing and
            // raises no change notification.
            if (sceneCount < MAX_NR_OF_SCENES)
            {
                bool isScheduleEmpty = sceneCount == 0;
                if (isScheduleEmpty)
                {
                    // An empty schedule is replaced with the output of GetLineairSchedule, called
                    // with 1, 100, 100 and MaxBurningHours, instead of inserting a scene. The
                    // early return skips ValidateAndCorrect and InvokeViewModelChanged for this
                    // case.
                    var lineairSchedule = CloUtility.GetLineairSchedule(this.StepValue, this.MaxBurningHours, this.MaxDimLevel, 1, 100, 100, this.MaxBurningHours);
                    this.ChannelOneSchedule.Parameters = lineairSchedule.Parameters;
                    return;
                }

                // The scene is built with the current StepValue, MaxBurningHours and MaxDimLevel,
                // so it takes those limits at the time it is added.
                var newScene = new CLOScene(this.StepValue, this.MaxBurningHours, this.MaxDimLevel);

                if (this.ChannelOneSchedule.Parameters.Count >= selectedScene + 2)
                {
                    // Only taken when the selected scene has a successor. The new scene's level
                    // and hours are the integer means of the two neighbours, truncated toward
                    // zero. For example, scenes at (80%, 20h) and (100%, 40h) give (90%, 30h), and
                    // levels 80 and 85 give 82.
                    newDimLevel = (this.ChannelOneSchedule.Parameters[selectedScene].DimLevel.Value + this.ChannelOneSchedule.Parameters[selectedScene + 1].DimLevel.Value) / 2;
                    newWorkHours = (this.ChannelOneSchedule.Parameters[selectedScene].WorkingHours.Value + this.ChannelOneSchedule.Parameters[selectedScene + 1].WorkingHours.Value) / 2;

                    newScene.WorkingHours.Value = newWorkHours;
                    newScene.DimLevel.Value = newDimLevel;
                }
                else
                {
                    newScene.DimLevel.Value = this.ChannelOneSchedule.Parameters[selectedScene].DimLevel.Value;
                    // Taken for the last scene. The new scene keeps the selected scene's dim level
                    // and sits 14 hours later. A selectedScene outside the list throws here or
                    // above.
                    newScene.WorkingHours.Value = this.ChannelOneSchedule.Parameters[selectedScene].WorkingHours.Value + 14;
                }

                // The scene goes directly after the selected one, so the list stays ordered by
                // working hours before ValidateAndCorrect runs.
                this.ChannelOneSchedule.Parameters.Insert(selectedScene + 1, newScene);

                // Correction runs before the change notification, so listeners only see the
                // corrected schedule.
                this.ValidateAndCorrect();
                this.InvokeViewModelChanged(false);
            }
        }

        /// <summary>
        /// Adds a 2scene.
        /// </summary>
        /// <param name="selectedScene">The selected scene.</param>
        public void Add2Scene(int selectedScene)
        {
            int newDimLevel;
            int newWorkHours;
            int sceneCount = this.ChannelTwoSchedule.Parameters.Count;

            if (sceneCount < MAX_NR_OF_SCENES)
            {
                bool isScheduleEmpty = sceneCount == 0;
                if (isScheduleEmpty)
                {
                    // An empty channel two schedule is replaced with the same one-scene linear
                    // schedule as channel one, with no validation and no notification.
                    var lineairSchedule = CloUtility.GetLineairSchedule(this.StepValue, this.MaxBurningHours, this.MaxDimLevel, 1, 100, 100, this.MaxBurningHours);
                    this.ChannelTwoSchedule.Parameters = lineairSchedule.Parameters;
                    return;
                }

                var newScene = new CLOScene(this.StepValue, this.MaxBurningHours, this.MaxDimLevel);

                if (this.ChannelTwoSchedule.Parameters.Count >= selectedScene + 2)
                {
                    // Same averaging rule as AddScene, applied to channel two. For example, 50 and
                    // 61 give 55.
                    newDimLevel = (this.ChannelTwoSchedule.Parameters[selectedScene].DimLevel.Value + this.ChannelTwoSchedule.Parameters[selectedScene + 1].DimLevel.Value) / 2;
                    newWorkHours = (this.ChannelTwoSchedule.Parameters[selectedScene].WorkingHours.Value + this.ChannelTwoSchedule.Parameters[selectedScene + 1].WorkingHours.Value) / 2;

                    newScene.WorkingHours.Value = newWorkHours;
                    newScene.DimLevel.Value = newDimLevel;
                }
                else
                {
                    newScene.DimLevel.Value = this.ChannelTwoSchedule.Parameters[selectedScene].DimLevel.Value;
                    // Same rule as AddScene for the last scene of channel two: same dim level, 14
                    // hours later.
                    newScene.WorkingHours.Value = this.ChannelTwoSchedule.Parameters[selectedScene].WorkingHours.Value + 14;
                }

                this.ChannelTwoSchedule.Parameters.Insert(selectedScene + 1, newScene);

                this.ValidateAndCorrect();
                this.InvokeViewModelChanged(false);
            }
        }

        /// <summary>
        /// Create new ChannelOne schedule.
        /// </summary>
        /// <param name="numberOfScenes">The number of scenes.</param>
        /// <param name="startLevel">The start level.</param>
        /// <param name="stopLevel">The stop level.</param>
        /// <param name="maxWorkHours">The max working hours.</param>
        public void NewSchedule(int numberOfScenes, int startLevel, int stopLevel, int maxWorkHours)
        {
            // The whole channel one scene list is replaced, not merged. The arguments are passed
            // to GetLineairSchedule unchanged.
            var newContainer = CloUtility.GetLineairSchedule(this.StepValue, this.MaxBurningHours, this.MaxDimLevel, numberOfScenes, startLevel, stopLevel, maxWorkHours);
            this.ChannelOneSchedule.Parameters = newContainer.Parameters;
            // These methods validate but do not call InvokeViewModelChanged, unlike AddScene.
            this.ValidateAndCorrect();
        }

        /// <summary>
        /// Create new ChannelTwo schedule.
        /// </summary>
        /// <param name="numberOfScenes">The number of scenes.</param>
        /// <param name="startLevel">The start level.</param>
        /// <param name="stopLevel">The stop level.</param>
        /// <param name="maxWorkHours">The max working hours.</param>
        public void NewSchedule2(int numberOfScenes, int startLevel, int stopLevel, int maxWorkHours)
        {
            var newContainer = CloUtility.GetLineairSchedule(this.StepValue, this.MaxBurningHours, this.MaxDimLevel, numberOfScenes, startLevel, stopLevel, maxWorkHours);
            this.ChannelTwoSchedule.Parameters = newContainer.Parameters;
            this.ValidateAndCorrect();
        }

        /// <summary>
        /// Sets a default schedule.
        /// </summary>
        public void DefaultSchedule()
        {
            // Channel one is replaced by the default schedule built from the current limits.
            var defaultSchedule = CloUtility.GetDefaultSchedule(this.StepValue, this.MaxBurningHours, this.MaxDimLevel);
            this.ChannelOneSchedule.Parameters = defaultSchedule.Parameters;
            this.ValidateAndCorrect();
        }

        /// <summary>
        /// Sets a 2default schedule.
        /// </summary>
        public void DefaultSchedule2()
        {
            var defaultSchedule = CloUtility.GetDefaultSchedule(this.StepValue, this.MaxBurningHours, this.MaxDimLevel);
            this.ChannelTwoSchedule.Parameters = defaultSchedule.Parameters;
            this.ValidateAndCorrect();
        }

        /// <summary>
        /// Determines whether [equals view model from device] [the specified other].
        /// </summary>
        /// <param name="other">The other.</param>
        /// <param name="compareEnable">if set to <c>true</c> [compare enable].</param>
        /// <param name="compareConfiguration">if set to <c>true</c> [compare configuration].</param>
        /// <returns>
        ///   <c>true</c> if [equals view model from device] [the specified other]; otherwise, <c>false</c>.
        /// </returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var model = other as CloDualChannelViewModelData;
            if (model == null)
            {
                return false;
            }

            // HasEnabled and FeatureVersion are always compared.
            bool result = this.HasEnabled == model.HasEnabled &&
                         this.FeatureVersion == model.FeatureVersion;

            if (compareEnable)
            {
                result &= this.FeatureEnabled == model.FeatureEnabled;
            }

            if (compareConfiguration)
            {
                // Configuration equality covers StepValue, MaxBurningHours, MaxDimLevel and both
                // channel schedules, compared without repeated scenes as the device pads them.
                result &= (this.StepValue == model.StepValue) &&
                         (this.MaxBurningHours == model.MaxBurningHours) && (this.MaxDimLevel == model.MaxDimLevel) &&
                         CloUtility.RemoveDuplicateScenes(this.ChannelOneSchedule).Equals(CloUtility.RemoveDuplicateScenes(model.ChannelOneSchedule)) &&
                         CloUtility.RemoveDuplicateScenes(this.ChannelTwoSchedule).Equals(CloUtility.RemoveDuplicateScenes(model.ChannelTwoSchedule));
            }

            return result;
        }

        /// <summary>
        /// Copies the specified model.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <exception cref="System.ArgumentException">The schedules did not have equal length</exception>
        public override void Copy(FeatureViewModel model)
        {
            var scene = model as CloDualChannelViewModelData;
            if (scene == null)
            {
                // A model of any other type throws, whatever the message says.
                throw new ArgumentException("The schedules did not have equal length");
            }

            // The limits are copied before base.Copy, so they are already set when the base copies
            // the parameters.
            this.StepValue = scene.StepValue;
            this.MaxBurningHours = scene.MaxBurningHours;
            this.MaxDimLevel = scene.MaxDimLevel;

            base.Copy(scene);
            // Listeners are notified only after both the limits and the base data have been
            // copied.
            base.InvokeViewModelChanged(false);
        }

        /// <summary>
        /// This is the starting point for the initialization of the parameters
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Both channel containers always exist, so the schedule getters can cast without a
            // null check. Calling this again replaces both containers with empty ones.
            this.Parameters = new Dictionary<string, Parameter>
            {
                { FeatureSet.CloDualChannel.ChannelOneSettings, new ContainerParameter<CLOScene>(FeatureSet.CloDualChannel.ChannelOneSettings, string.Empty) },
                { FeatureSet.CloDualChannel.ChannelTwoSettings, new ContainerParameter<CLOScene>(FeatureSet.CloDualChannel.ChannelTwoSettings, string.Empty) }
            };
        }
    }
}
