/*
 * Sets up the Dali102MC feature view model. The public constructor builds the parameter
 * dictionary, applies ranges and stores the validator's check and normalize methods as delegates.
 * The private copy constructor copies another instance's partial-write state and per-channel Is*
 * flags, rebuilds the dictionary, and then calls Copy. Byte parameters for up to four channels are
 * typed views over entries in the Parameters dictionary, looked up by Dali102MC keys, so each of
 * those accessors needs the dictionary filled first. Gear group membership is exposed as boolean
 * properties that forward to per-channel IsGroup…Active and SetGroup…Active helpers, passing a
 * group index obtained from ConfigValues.oi.
 */
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using Utility;
using static Utility.FeatureSet;

namespace FeatureDali102MC
{
    /// <summary>
    ///     Includes the generated VeiwModeledata
    /// </summary>
    public partial class Dali102MCViewModelData : FeatureViewModel
    {
        /// <summary>
        ///     Construct the feature view model.
        /// </summary>
        /// <param name="featureId">Id of the feature.</param>
        /// <param name="readableName">ReadableName of the feature.</param>
        /// <param name="featureVersion">The version of the feature.</param>
        /// <param name="featureIdExtension">The feature id extension.</param>
        public Dali102MCViewModelData(string featureId, string readableName, int featureVersion,
                                    int? featureIdExtension = null) :
                                                                    base(featureId, readableName, featureVersion,
                                                                         featureIdExtension)
        {
            // HasEnabled becomes true exactly when ConfigValues.oi(1) returns any nonzero value,
            // not one particular value; a zero result leaves the feature without an enabled
            // switch.
            HasEnabled = ConfigValues.oi(1) != 0;
            // The dictionary must be filled before anything reads it. Every parameter property in
            // this file casts an entry fetched from Parameters by key, and ApplyParameterRanges is
            // called only after this step, so the order here is dictionary first, ranges second.
            InitializeParameterDictionary();
            // Ranges are applied here, after the dictionary is built; the copy constructor below
            // does not call this method.
            ApplyParameterRanges();
            // Validation is stored as a delegate pointing at a static method of
            // Dali102MCModelValidator rather than being run, so nothing is validated during
            // construction.
            ValidateModelDelegate = Dali102MCModelValidator.ValidateModel;
            // NormalizeModel is stored as the correction delegate; like validation, the
            // constructor itself does not invoke it.
            CorrectModelDelegate = Dali102MCModelValidator.NormalizeModel;
        }

        /// <summary>
        ///     Copy constructor.
        /// </summary>
        /// <param name="model">Model to be copied.</param>
        private Dali102MCViewModelData(Dali102MCViewModelData model) : base(model.FeatureId, model.ReadableName,
                                                                             model.FeatureVersion,
                                                                             model.FeatureIdExtension)
        {
            // The copy gets the same validator pair as a freshly built model; both targets are
            // reached through the type name, so the delegates capture no instance state from the
            // source.
            ValidateModelDelegate = Dali102MCModelValidator.ValidateModel;
            CorrectModelDelegate = Dali102MCModelValidator.NormalizeModel;
            // Partial-write state is carried over before the dictionary is rebuilt, so a copy made
            // during a partial write, or during a read within one, reports the same mode as its
            // source.
            IsPartialWrite = model.IsPartialWrite;
            IsReadingDuringPartialWrite = model.IsReadingDuringPartialWrite;
            // The Is* flags are copied one channel block at a time, with 27 flags per channel:
            // power-on, system-failure, min and max level, fade rate, fade time, extended fade
            // base and multiplier, short address, operating mode, gear groups, and scenes 0
            // through 15.
            IsPowerOnLevel_MC_1 = model.IsPowerOnLevel_MC_1;
            IsSystemFailureLevel_MC_1 = model.IsSystemFailureLevel_MC_1;
            IsMinLevel_MC_1 = model.IsMinLevel_MC_1;
            IsMaxLevel_MC_1 = model.IsMaxLevel_MC_1;
            IsFadeRate_MC_1 = model.IsFadeRate_MC_1;
            IsFadeTime_MC_1 = model.IsFadeTime_MC_1;
            IsExtendedFadeTimeBase_MC_1 = model.IsExtendedFadeTimeBase_MC_1;
            IsExtendedFadeTimeMultiplier_MC_1 = model.IsExtendedFadeTimeMultiplier_MC_1;
            IsShortAddress_MC_1 = model.IsShortAddress_MC_1;
            IsOperatingMode_MC_1 = model.IsOperatingMode_MC_1;
            IsGearGroups_MC_1 = model.IsGearGroups_MC_1;
            IsScene0_MC_1 = model.IsScene0_MC_1;
            IsScene1_MC_1 = model.IsScene1_MC_1;
            IsScene2_MC_1 = model.IsScene2_MC_1;
            IsScene3_MC_1 = model.IsScene3_MC_1;
            IsScene4_MC_1 = model.IsScene4_MC_1;
            IsScene5_MC_1 = model.IsScene5_MC_1;
            IsScene6_MC_1 = model.IsScene6_MC_1;
            IsScene7_MC_1 = model.IsScene7_MC_1;
            IsScene8_MC_1 = model.IsScene8_MC_1;
            IsScene9_MC_1 = model.IsScene9_MC_1;
            IsScene10_MC_1 = model.IsScene10_MC_1;
            IsScene11_MC_1 = model.IsScene11_MC_1;
            IsScene12_MC_1 = model.IsScene12_MC_1;
            IsScene13_MC_1 = model.IsScene13_MC_1;
            IsScene14_MC_1 = model.IsScene14_MC_1;
            IsScene15_MC_1 = model.IsScene15_MC_1;
            // The channel 2 block follows channel 1's order. When a parameter is added, its flag
            // belongs in every channel block, including the conditional channel 4 block; otherwise
            // the copy will not carry that flag over.
            IsPowerOnLevel_MC_2 = model.IsPowerOnLevel_MC_2;
            IsSystemFailureLevel_MC_2 = model.IsSystemFailureLevel_MC_2;
            IsMinLevel_MC_2 = model.IsMinLevel_MC_2;
            IsMaxLevel_MC_2 = model.IsMaxLevel_MC_2;
            IsFadeRate_MC_2 = model.IsFadeRate_MC_2;
            IsFadeTime_MC_2 = model.IsFadeTime_MC_2;
            IsExtendedFadeTimeBase_MC_2 = model.IsExtendedFadeTimeBase_MC_2;
            IsExtendedFadeTimeMultiplier_MC_2 = model.IsExtendedFadeTimeMultiplier_MC_2;
            IsShortAddress_MC_2 = model.IsShortAddress_MC_2;
            IsOperatingMode_MC_2 = model.IsOperatingMode_MC_2;
            IsGearGroups_MC_2 = model.IsGearGroups_MC_2;
            IsScene0_MC_2 = model.IsScene0_MC_2;
            IsScene1_MC_2 = model.IsScene1_MC_2;
            IsScene2_MC_2 = model.IsScene2_MC_2;
            IsScene3_MC_2 = model.IsScene3_MC_2;
            IsScene4_MC_2 = model.IsScene4_MC_2;
            IsScene5_MC_2 = model.IsScene5_MC_2;
            IsScene6_MC_2 = model.IsScene6_MC_2;
            IsScene7_MC_2 = model.IsScene7_MC_2;
            IsScene8_MC_2 = model.IsScene8_MC_2;
            IsScene9_MC_2 = model.IsScene9_MC_2;
            IsScene10_MC_2 = model.IsScene10_MC_2;
            IsScene11_MC_2 = model.IsScene11_MC_2;
            IsScene12_MC_2 = model.IsScene12_MC_2;
            IsScene13_MC_2 = model.IsScene13_MC_2;
            IsScene14_MC_2 = model.IsScene14_MC_2;
            IsScene15_MC_2 = model.IsScene15_MC_2;
            // Channel 3 is copied unconditionally, like channels 1 and 2; only channel 4 depends
            // on the feature version.
            IsPowerOnLevel_MC_3 = model.IsPowerOnLevel_MC_3;
            IsSystemFailureLevel_MC_3 = model.IsSystemFailureLevel_MC_3;
            IsMinLevel_MC_3 = model.IsMinLevel_MC_3;
            IsMaxLevel_MC_3 = model.IsMaxLevel_MC_3;
            IsFadeRate_MC_3 = model.IsFadeRate_MC_3;
            IsFadeTime_MC_3 = model.IsFadeTime_MC_3;
            IsExtendedFadeTimeBase_MC_3 = model.IsExtendedFadeTimeBase_MC_3;
            IsExtendedFadeTimeMultiplier_MC_3 = model.IsExtendedFadeTimeMultiplier_MC_3;
            IsShortAddress_MC_3 = model.IsShortAddress_MC_3;
            IsOperatingMode_MC_3 = model.IsOperatingMode_MC_3;
            IsGearGroups_MC_3 = model.IsGearGroups_MC_3;
            IsScene0_MC_3 = model.IsScene0_MC_3;
            IsScene1_MC_3 = model.IsScene1_MC_3;
            IsScene2_MC_3 = model.IsScene2_MC_3;
            IsScene3_MC_3 = model.IsScene3_MC_3;
            IsScene4_MC_3 = model.IsScene4_MC_3;
            IsScene5_MC_3 = model.IsScene5_MC_3;
            IsScene6_MC_3 = model.IsScene6_MC_3;
            IsScene7_MC_3 = model.IsScene7_MC_3;
            IsScene8_MC_3 = model.IsScene8_MC_3;
            IsScene9_MC_3 = model.IsScene9_MC_3;
            IsScene10_MC_3 = model.IsScene10_MC_3;
            IsScene11_MC_3 = model.IsScene11_MC_3;
            IsScene12_MC_3 = model.IsScene12_MC_3;
            IsScene13_MC_3 = model.IsScene13_MC_3;
            IsScene14_MC_3 = model.IsScene14_MC_3;
            IsScene15_MC_3 = model.IsScene15_MC_3;
            // Channel 4 flags are copied only when the source's FeatureVersion equals
            // ConfigValues.oi(3). For any other version, the new instance's channel 4 flags keep
            // the values its own initialization gave them, so the flags are guaranteed to match
            // the source on channels 1 to 3 only.
            if (model.FeatureVersion == ConfigValues.oi(3))
            {
                // These are the same 27 flags as the other channel blocks, in the same order, so
                // the four blocks can be compared line by line.
                IsPowerOnLevel_MC_4 = model.IsPowerOnLevel_MC_4;
                IsSystemFailureLevel_MC_4 = model.IsSystemFailureLevel_MC_4;
                IsMinLevel_MC_4 = model.IsMinLevel_MC_4;
                IsMaxLevel_MC_4 = model.IsMaxLevel_MC_4;
                IsFadeRate_MC_4 = model.IsFadeRate_MC_4;
                IsFadeTime_MC_4 = model.IsFadeTime_MC_4;
                IsExtendedFadeTimeBase_MC_4 = model.IsExtendedFadeTimeBase_MC_4;
                IsExtendedFadeTimeMultiplier_MC_4 = model.IsExtendedFadeTimeMultiplier_MC_4;
                IsShortAddress_MC_4 = model.IsShortAddress_MC_4;
                IsOperatingMode_MC_4 = model.IsOperatingMode_MC_4;
                IsGearGroups_MC_4 = model.IsGearGroups_MC_4;
                IsScene0_MC_4 = model.IsScene0_MC_4;
                IsScene1_MC_4 = model.IsScene1_MC_4;
                IsScene2_MC_4 = model.IsScene2_MC_4;
                IsScene3_MC_4 = model.IsScene3_MC_4;
                IsScene4_MC_4 = model.IsScene4_MC_4;
                IsScene5_MC_4 = model.IsScene5_MC_4;
                IsScene6_MC_4 = model.IsScene6_MC_4;
                IsScene7_MC_4 = model.IsScene7_MC_4;
                IsScene8_MC_4 = model.IsScene8_MC_4;
                IsScene9_MC_4 = model.IsScene9_MC_4;
                IsScene10_MC_4 = model.IsScene10_MC_4;
                IsScene11_MC_4 = model.IsScene11_MC_4;
                IsScene12_MC_4 = model.IsScene12_MC_4;
                IsScene13_MC_4 = model.IsScene13_MC_4;
                IsScene14_MC_4 = model.IsScene14_MC_4;
                IsScene15_MC_4 = model.IsScene15_MC_4;
            }

            // The dictionary is built after every flag has been set on this instance, so the flags
            // already hold the copied values when InitializeParameterDictionary runs.
            InitializeParameterDictionary();
            // Copy(model) runs last, once this instance's dictionary has been rebuilt; moving it
            // above InitializeParameterDictionary would run it before the entries the accessors
            // read exist.
            Copy(model);
        }

        #region PowerOnLevel

        /// <summary>
        ///     Set parameter PowerOnLevel
        /// </summary>
        public Parameter<byte> PowerOnLevel => (Parameter<byte>)Parameters[Dali102MC.PowerOnLevel_MC_1];

        /// <summary>
        ///     Set parameter PowerOnLevel
        /// </summary>
        public Parameter<byte> PowerOnLevel_MC_2 => (Parameter<byte>)Parameters[Dali102MC.PowerOnLevel_MC_2];

        /// <summary>
        ///     Set parameter PowerOnLevel
        /// </summary>
        public Parameter<byte> PowerOnLevel_MC_3 => (Parameter<byte>)Parameters[Dali102MC.PowerOnLevel_MC_3];

        /// <summary>
        ///     Set parameter PowerOnLevel
        /// </summary>
        public Parameter<byte> PowerOnLevel_MC_4 => (Parameter<byte>)Parameters[Dali102MC.PowerOnLevel_MC_4];

        #endregion PowerOnLevel

        #region SystemFailureLevel

        /// <summary>
        ///     Set parameter SystemFailureLevel
        /// </summary>
        public Parameter<byte> SystemFailureLevel => (Parameter<byte>)Parameters[Dali102MC.SystemFailureLevel_MC_1];

        /// <summary>
        ///     Set parameter SystemFailureLevel
        /// </summary>
        public Parameter<byte> SystemFailureLevel_2 => (Parameter<byte>)Parameters[Dali102MC.SystemFailureLevel_MC_2];

        /// <summary>
        ///     Set parameter SystemFailureLevel
        /// </summary>
        public Parameter<byte> SystemFailureLevel_3 => (Parameter<byte>)Parameters[Dali102MC.SystemFailureLevel_MC_3];

        /// <summary>
        ///     Set parameter SystemFailureLevel
        /// </summary>
        public Parameter<byte> SystemFailureLevel_4 => (Parameter<byte>)Parameters[Dali102MC.SystemFailureLevel_MC_4];

        #endregion SystemFailureLevel

        #region MinLevel

        /// <summary>
        ///     Set parameter MinLevel
        /// </summary>
        public Parameter<byte> MinLevel => (Parameter<byte>)Parameters[Dali102MC.MinLevel_MC_1];

        /// <summary>
        ///     Set parameter MinLevel
        /// </summary>
        public Parameter<byte> MinLevel_2 => (Parameter<byte>)Parameters[Dali102MC.MinLevel_MC_2];

        /// <summary>
        ///     Set parameter MinLevel
        /// </summary>
        public Parameter<byte> MinLevel_3 => (Parameter<byte>)Parameters[Dali102MC.MinLevel_MC_3];

        /// <summary>
        ///     Set parameter MinLevel
        /// </summary>
        public Parameter<byte> MinLevel_4 => (Parameter<byte>)Parameters[Dali102MC.MinLevel_MC_4];

        #endregion MinLevel

        #region MaxLevel

        /// <summary>
        ///     Set parameter MaxLevel
        /// </summary>
        public Parameter<byte> MaxLevel => (Parameter<byte>)Parameters[Dali102MC.MaxLevel_MC_1];

        /// <summary>
        ///     Set parameter MaxLevel
        /// </summary>
        public Parameter<byte> MaxLevel_2 => (Parameter<byte>)Parameters[Dali102MC.MaxLevel_MC_2];

        /// <summary>
        ///     Set parameter MaxLevel
        /// </summary>
        public Parameter<byte> MaxLevel_3 => (Parameter<byte>)Parameters[Dali102MC.MaxLevel_MC_3];

        /// <summary>
        ///     Set parameter MaxLevel
        /// </summary>
        public Parameter<byte> MaxLevel_4 => (Parameter<byte>)Parameters[Dali102MC.MaxLevel_MC_4];

        #endregion MaxLevel

        #region FadeRate

        /// <summary>
        ///     Set parameter FadeRate
        /// </summary>
        public Parameter<byte> FadeRate => (Parameter<byte>)Parameters[Dali102MC.FadeRate_MC_1];

        /// <summary>
        ///     Set parameter FadeRate
        /// </summary>
        public Parameter<byte> FadeRate_2 => (Parameter<byte>)Parameters[Dali102MC.FadeRate_MC_2];

        /// <summary>
        ///     Set parameter FadeRate
        /// </summary>
        public Parameter<byte> FadeRate_3 => (Parameter<byte>)Parameters[Dali102MC.FadeRate_MC_3];

        /// <summary>
        ///     Set parameter FadeRate
        /// </summary>
        public Parameter<byte> FadeRate_4 => (Parameter<byte>)Parameters[Dali102MC.FadeRate_MC_4];

        #endregion FadeRate

        #region FadeTime

        /// <summary>
        ///     Set parameter FadeTime
        /// </summary>
        public Parameter<byte> FadeTime => (Parameter<byte>)Parameters[Dali102MC.FadeTime_MC_1];

        /// <summary>
        ///     Set parameter FadeTime
        /// </summary>
        public Parameter<byte> FadeTime_2 => (Parameter<byte>)Parameters[Dali102MC.FadeTime_MC_2];

        /// <summary>
        ///     Set parameter FadeTime
        /// </summary>
        public Parameter<byte> FadeTime_3 => (Parameter<byte>)Parameters[Dali102MC.FadeTime_MC_3];

        /// <summary>
        ///     Set parameter FadeTime
        /// </summary>
        public Parameter<byte> FadeTime_4 => (Parameter<byte>)Parameters[Dali102MC.FadeTime_MC_4];

        #endregion FadeTime

        #region ExtendedFadeTimeBase

        /// <summary>
        ///     Set parameter ExtendedFadeTimeBase
        /// </summary>
        public Parameter<byte> ExtendedFadeTimeBase => (Parameter<byte>)Parameters[Dali102MC.ExtendedFadeTimeBase_MC_1];

        /// <summary>
        ///     Set parameter ExtendedFadeTimeBase
        /// </summary>
        public Parameter<byte> ExtendedFadeTimeBase_2 => (Parameter<byte>)Parameters[Dali102MC.ExtendedFadeTimeBase_MC_2];

        /// <summary>
        ///     Set parameter ExtendedFadeTimeBase
        /// </summary>
        public Parameter<byte> ExtendedFadeTimeBase_3 => (Parameter<byte>)Parameters[Dali102MC.ExtendedFadeTimeBase_MC_3];

        /// <summary>
        ///     Set parameter ExtendedFadeTimeBase
        /// </summary>
        public Parameter<byte> ExtendedFadeTimeBase_4 => (Parameter<byte>)Parameters[Dali102MC.ExtendedFadeTimeBase_MC_4];

        #endregion ExtendedFadeTimeBase

        #region ExtendedFadeTimeMultiplier

        /// <summary>
        ///     Set parameter ExtendedFadeTimeMultiplier
        /// </summary>
        public Parameter<byte> ExtendedFadeTimeMultiplier => (Parameter<byte>)Parameters[Dali102MC.ExtendedFadeTimeMultiplier_MC_1];

        /// <summary>
        ///     Set parameter ExtendedFadeTimeMultiplier
        /// </summary>
        public Parameter<byte> ExtendedFadeTimeMultiplier_2 => (Parameter<byte>)Parameters[Dali102MC.ExtendedFadeTimeMultiplier_MC_2];

        /// <summary>
        ///     Set parameter ExtendedFadeTimeMultiplier
        /// </summary>
        public Parameter<byte> ExtendedFadeTimeMultiplier_3 => (Parameter<byte>)Parameters[Dali102MC.ExtendedFadeTimeMultiplier_MC_3];

        /// <summary>
        ///     Set parameter ExtendedFadeTimeMultiplier
        /// </summary>
        public Parameter<byte> ExtendedFadeTimeMultiplier_4 => (Parameter<byte>)Parameters[Dali102MC.ExtendedFadeTimeMultiplier_MC_4];

        #endregion ExtendedFadeTimeMultiplier

        #region ShortAddress

        /// <summary>
        ///     Set parameter ShortAddress
        /// </summary>
        public Parameter<byte> ShortAddress => (Parameter<byte>)Parameters[Dali102MC.ShortAddress_MC_1];

        /// <summary>
        ///     Set parameter ShortAddress
        /// </summary>
        public Parameter<byte> ShortAddress_2 => (Parameter<byte>)Parameters[Dali102MC.ShortAddress_MC_2];

        /// <summary>
        ///     Set parameter ShortAddress
        /// </summary>
        public Parameter<byte> ShortAddress_3 => (Parameter<byte>)Parameters[Dali102MC.ShortAddress_MC_3];

        /// <summary>
        ///     Set parameter ShortAddress
        /// </summary>
        public Parameter<byte> ShortAddress_4 => (Parameter<byte>)Parameters[Dali102MC.ShortAddress_MC_4];

        #endregion ShortAddress

        #region OperatingMode

        /// <summary>
        ///     Set parameter OperatingMode
        /// </summary>
        public Parameter<byte> OperatingMode => (Parameter<byte>)Parameters[Dali102MC.OperatingMode_MC_1];

        /// <summary>
        ///     Set parameter OperatingMode
        /// </summary>
        public Parameter<byte> OperatingMode_2 => (Parameter<byte>)Parameters[Dali102MC.OperatingMode_MC_2];

        /// <summary>
        ///     Set parameter OperatingMode
        /// </summary>
        public Parameter<byte> OperatingMode_3 => (Parameter<byte>)Parameters[Dali102MC.OperatingMode_MC_3];

        /// <summary>
        ///     Set parameter OperatingMode
        /// </summary>
        public Parameter<byte> OperatingMode_4 => (Parameter<byte>)Parameters[Dali102MC.OperatingMode_MC_4];

        #endregion OperatingMode

        #region GearGroup0

        /// <summary>
        ///     Set parameter GearGroup0
        /// </summary>
        public bool GearGroup0
        {
            // The getter asks IsGroupActive, the channel 1 helper, about the group index from
            // ConfigValues.oi(1). The setter passes the same argument, so a value written through
            // GearGroup0 is read back from the same index.
            get => IsGroupActive(ConfigValues.oi(1));
            // Clearing membership uses this same call with value false; SetGroupActive receives
            // the flag and the index together.
            set => SetGroupActive(value, ConfigValues.oi(1));

        }

        /// <summary>
        ///     Set parameter GearGroup0
        /// </summary>
        public bool GearGroup0_2
        {
            // The channel variants differ only in the helper they call: suffix _2 uses the Group2
            // pair, _3 the Group3 pair and _4 the Group4 pair. The index argument stays the same
            // within a group.
            get => IsGroup2Active(ConfigValues.oi(1));
            // Example: GearGroup0_2 = true calls SetGroup2Active(true, ConfigValues.oi(1)), going
            // to the channel 2 helper rather than SetGroupActive.
            set => SetGroup2Active(value, ConfigValues.oi(1));

        }

        /// <summary>
        ///     Set parameter GearGroup0
        /// </summary>
        public bool GearGroup0_3
        {
            // Channel 3 reads GearGroup0 through IsGroup3Active with the same index argument of 1
            // used by channels 1 and 2.
            get => IsGroup3Active(ConfigValues.oi(1));
            // Writing GearGroup0_3 affects only what SetGroup3Active is given; the channel 1 and 2
            // properties call different helpers.
            set => SetGroup3Active(value, ConfigValues.oi(1));

        }

        /// <summary>
        ///     Set parameter GearGroup0
        /// </summary>
        public bool GearGroup0_4
        {
            // Channel 4 group state goes through the Group4 helpers; these accessors make no
            // FeatureVersion check of their own.
            get => IsGroup4Active(ConfigValues.oi(1));
            // The setter mirrors the getter's argument, so a round trip of set then get on
            // GearGroup0_4 queries the index it wrote.
            set => SetGroup4Active(value, ConfigValues.oi(1));

        }

        #endregion GearGroup0

        #region GearGroup1

        /// <summary>
        ///     Set parameter GearGroup1
        /// </summary>
        public bool GearGroup1
        {
            // The index argument is not the group number. GearGroup1 passes 0 while GearGroup0
            // passes 1, so any change to group handling must follow the arguments used here, not
            // the property names.
            get => IsGroupActive(ConfigValues.oi(0));
            // The same argument of 0 is used for the channel 1 setter, keeping the getter and
            // setter on one index.
            set => SetGroupActive(value, ConfigValues.oi(0));

        }

        /// <summary>
        ///     Set parameter GearGroup1
        /// </summary>
        public bool GearGroup1_2
        {
            // Channel 2 of GearGroup1 keeps argument 0 and switches only the helper, to
            // IsGroup2Active.
            get => IsGroup2Active(ConfigValues.oi(0));
            set => SetGroup2Active(value, ConfigValues.oi(0));

        }

        /// <summary>
        ///     Set parameter GearGroup1
        /// </summary>
        public bool GearGroup1_3
        {
            // Channel 3 of GearGroup1 keeps argument 0 and switches only the helper, to
            // IsGroup3Active.
            get => IsGroup3Active(ConfigValues.oi(0));
            set => SetGroup3Active(value, ConfigValues.oi(0));

        }

        /// <summary>
        ///     Set parameter GearGroup1
        /// </summary>
        public bool GearGroup1_4
        {
            // Channel 4 of GearGroup1 keeps argument 0 and switches only the helper, to
            // IsGroup4Active.
            get => IsGroup4Active(ConfigValues.oi(0));
            set => SetGroup4Active(value, ConfigValues.oi(0));

        }

        #endregion GearGroup1

        #region GearGroup2

        /// <summary>
        ///     Set parameter GearGroup2
        /// </summary>
        public bool GearGroup2
        {
            // GearGroup2 uses argument 4 for all four channel variants, in both getter and setter.
            get => IsGroupActive(ConfigValues.oi(4));
            set => SetGroupActive(value, ConfigValues.oi(4));

        }

        /// <summary>
        ///     Set parameter GearGroup2
        /// </summary>
        public bool GearGroup2_2
        {
            // Same argument of 4 with the channel 2 helpers.
            get => IsGroup2Active(ConfigValues.oi(4));
            set => SetGroup2Active(value, ConfigValues.oi(4));

        }

        /// <summary>
        ///     Set parameter GearGroup2
        /// </summary>
        public bool GearGroup2_3
        {
            // Same argument of 4 with the channel 3 helpers.
            get => IsGroup3Active(ConfigValues.oi(4));
            set => SetGroup3Active(value, ConfigValues.oi(4));

        }

        /// <summary>
        ///     Set parameter GearGroup2
        /// </summary>
        public bool GearGroup2_4
        {
            // Same argument of 4 with the channel 4 helpers.
            get => IsGroup4Active(ConfigValues.oi(4));
            set => SetGroup4Active(value, ConfigValues.oi(4));

        }

        #endregion GearGroup2

        #region GearGroup3

        /// <summary>
        ///     Set parameter GearGroup3
        /// </summary>
        public bool GearGroup3
        {
            // GearGroup3 uses argument 5 in each of its four channel variants.
            get => IsGroupActive(ConfigValues.oi(5));
            set => SetGroupActive(value, ConfigValues.oi(5));

        }

        /// <summary>
        ///     Set parameter GearGroup3
        /// </summary>
        public bool GearGroup3_2
        {
            // Channel 2 of GearGroup3 uses the Group2 helpers with argument 5.
            get => IsGroup2Active(ConfigValues.oi(5));
            set => SetGroup2Active(value, ConfigValues.oi(5));

        }

        /// <summary>
        ///     Set parameter GearGroup3
        /// </summary>
        public bool GearGroup3_3
        {
            // Channel 3 of GearGroup3 uses the Group3 helpers with argument 5.
            get => IsGroup3Active(ConfigValues.oi(5));
            set => SetGroup3Active(value, ConfigValues.oi(5));

        }

        /// <summary>
        ///     Set parameter GearGroup3
        /// </summary>
        public bool GearGroup3_4
        {
            // Channel 4 of GearGroup3 uses the Group4 helpers with argument 5.
            get => IsGroup4Active(ConfigValues.oi(5));
            set => SetGroup4Active(value, ConfigValues.oi(5));

        }

        #endregion GearGroup3

        #region GearGroup4

        /// <summary>
        ///     Set parameter GearGroup4
        /// </summary>
        public bool GearGroup4
        {
            // GearGroup4 passes argument 3. This is a separate call to ConfigValues.oi from the
            // FeatureVersion comparison in the copy constructor, even though that comparison also
            // passes 3.
            get => IsGroupActive(ConfigValues.oi(3));
            set => SetGroupActive(value, ConfigValues.oi(3));

        }

        /// <summary>
        ///     Set parameter GearGroup4
        /// </summary>
        public bool GearGroup4_2
        {
            // Channel 2 of GearGroup4 uses the Group2 helpers with argument 3.
            get => IsGroup2Active(ConfigValues.oi(3));
            set => SetGroup2Active(value, ConfigValues.oi(3));

        }

        /// <summary>
        ///     Set parameter GearGroup4
        /// </summary>
        public bool GearGroup4_3
        {
            // Channel 3 of GearGroup4 uses the Group3 helpers with argument 3.
            get => IsGroup3Active(ConfigValues.oi(3));
            set => SetGroup3Active(value, ConfigValues.oi(3));

        }

        /// <summary>
        ///     Set parameter GearGroup4
        /// </summary>
        public bool GearGroup4_4
        {
            // Channel 4 of GearGroup4 uses the Group4 helpers with argument 3.
            get => IsGroup4Active(ConfigValues.oi(3));
            set => SetGroup4Active(value, ConfigValues.oi(3));

        }

        #endregion GearGroup4

        #region GearGroup5

        /// <summary>
        ///     Set parameter GearGroup5
        /// </summary>
        public bool GearGroup5
        {
            // GearGroup5 uses argument 7. Groups 0 to 5 so far pass 1, 0, 4, 5, 3 and 7, and no
            // argument is repeated among them.
            get => IsGroupActive(ConfigValues.oi(7));
            set => SetGroupActive(value, ConfigValues.oi(7));

        }

        /// <summary>
        ///     Set parameter GearGroup5
        /// </summary>
        public bool GearGroup5_2
        {
            // Channel 2 of GearGroup5 uses the Group2 helpers with argument 7.
            get => IsGroup2Active(ConfigValues.oi(7));
            set => SetGroup2Active(value, ConfigValues.oi(7));

        }

        /// <summary>
        ///     Set parameter GearGroup5
        /// </summary>
        public bool GearGroup5_3
        {
            // Channel 3 of GearGroup5 uses the Group3 helpers with argument 7.
            get => IsGroup3Active(ConfigValues.oi(7));
            set => SetGroup3Active(value, ConfigValues.oi(7));

        }

        /// <summary>
        ///     Set parameter GearGroup5
        /// </summary>
        public bool GearGroup5_4
        {
            // Channel 4 of GearGroup5 uses the Group4 helpers with argument 7.
            get => IsGroup4Active(ConfigValues.oi(7));
            set => SetGroup4Active(value, ConfigValues.oi(7));

        }

        #endregion GearGroup5

        #region GearGroup6

        /// <summary>
        ///     Set parameter GearGroup6
        /// </summary>
        public bool GearGroup6
        {
            // GearGroup6 passes argument 8 on every channel variant, in both getter and setter.
            get => IsGroupActive(ConfigValues.oi(8));
            set => SetGroupActive(value, ConfigValues.oi(8));

        }

        /// <summary>
        ///     Set parameter GearGroup6
        /// </summary>
        public bool GearGroup6_2
        {
            // Channel 2 of GearGroup6 uses the Group2 helpers with argument 8.
            get => IsGroup2Active(ConfigValues.oi(8));
            set => SetGroup2Active(value, ConfigValues.oi(8));

        }

        /// <summary>
        ///     Set parameter GearGroup6
        /// </summary>
        public bool GearGroup6_3
        {
            // Channel 3 of GearGroup6 uses the Group3 helpers with argument 8.
            get => IsGroup3Active(ConfigValues.oi(8));
            set => SetGroup3Active(value, ConfigValues.oi(8));

        }

        /// <summary>
        ///     Set parameter GearGroup6
        /// </summary>
        public bool GearGroup6_4
        {
            // Channel 4 of GearGroup6 uses the Group4 helpers with argument 8.
            get => IsGroup4Active(ConfigValues.oi(8));
            set => SetGroup4Active(value, ConfigValues.oi(8));

        }

        #endregion GearGroup6

        #region GearGroup7

        /// <summary>
        ///     Set parameter GearGroup7
        /// </summary>
        public bool GearGroup7
        {
            // GearGroup7 uses argument 9 for both getter and setter on each of its channel
            // variants.
            get => IsGroupActive(ConfigValues.oi(9));
            set => SetGroupActive(value, ConfigValues.oi(9));

        }

        /// <summary>
        ///     Set parameter GearGroup7
        /// </summary>
        public bool GearGroup7_2
        {
            // Channel 2 of GearGroup7 uses the Group2 helpers with argument 9.
            get => IsGroup2Active(ConfigValues.oi(9));
            set => SetGroup2Active(value, ConfigValues.oi(9));

        }

        /// <summary>
        ///     Set parameter GearGroup7
        /// </summary>
        public bool GearGroup7_3
        {
            // Channel 3 of GearGroup7 uses the Group3 helpers with argument 9.
            get => IsGroup3Active(ConfigValues.oi(9));
            set => SetGroup3Active(value, ConfigValues.oi(9));

        }

        /// <summary>
        ///     Set parameter GearGroup7
        /// </summary>
        public bool GearGroup7_4
        {
            // Channel 4 of GearGroup7 uses the Group4 helpers with argument 9.
            get => IsGroup4Active(ConfigValues.oi(9));
            set => SetGroup4Active(value, ConfigValues.oi(9));

        }

        #endregion GearGroup7

        #region GearGroup8

        /// <summary>
        ///     Set parameter GearGroup8
        /// </summary>
        public bool GearGroup8
        {
            // GearGroup8 passes argument 10, following 9 for GearGroup7.
            get => IsGroupActive(ConfigValues.oi(10));
            set => SetGroupActive(value, ConfigValues.oi(10));

        }

        /// <summary>
        ///     Set parameter GearGroup8
        /// </summary>
        public bool GearGroup8_2
        {
            // Channel 2 of GearGroup8 uses the Group2 helpers with argument 10.
            get => IsGroup2Active(ConfigValues.oi(10));
            set => SetGroup2Active(value, ConfigValues.oi(10));

        }

        /// <summary>
        ///     Set parameter GearGroup8
        /// </summary>
        public bool GearGroup8_3
        {
            // Channel 3 of GearGroup8 uses the Group3 helpers with argument 10, so a set followed
            // by a get addresses the same index.
            get => IsGroup3Active(ConfigValues.oi(10));
            set => SetGroup3Active(value, ConfigValues.oi(10));

        }

        #endregion GearGroup8
    }
}
