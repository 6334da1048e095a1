/*
 * Holds the editable parameter set for a Dali102 feature as a view model: a dictionary of typed
 * Parameter objects keyed by FeatureSet.Dali102 names, exposed through typed properties. The
 * public constructor builds the dictionary and then applies ranges and defaults. Clone instead
 * rebuilds the dictionary and fills it through the base Copy. Sixteen bool properties read and
 * write single bits of the 16-bit GearGroups parameter, with group 0 on the highest bit. Two scene
 * helpers fold the validity of all scene parameters into one status and one message, and
 * validation and correction are handed to Dali102ModelValidator through delegates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureDali102
{
    /// <summary>
    /// Each instance owns its own Parameters dictionary, and every typed property below casts an
    /// entry of it. The keys and generic types created in InitializeParameterDictionary must
    /// therefore match those casts, or reads throw KeyNotFoundException or InvalidCastException.
    /// </summary>
    public class Dali102ViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Serves as the upper bound of most byte parameters and as the default of ShortAddress and
        /// every scene, so a new model starts with those at 255.
        /// </summary>
        private const byte MaskValue = 255;
        /// <summary>
        /// Default for PowerOnLevel, SystemFailureLevel and MaxLevel, and also the Max of MaxLevel,
        /// so MaxLevel starts at its own upper bound.
        /// </summary>
        private const byte DefaultLevelValue = 254;
        /// <summary>
        /// Default OperatingMode value, 128 in decimal.
        /// </summary>
        private const byte DefaultOperatingModeValue = 0x80;
        /// <summary>
        /// Index of the highest gear group. Group number n is stored at bit (15 - n) of GearGroups,
        /// so group 0 is bit 15 and group 15 is bit 0.
        /// </summary>
        private const int LastGearGroup = 15;

        /// <summary>
        /// Creates a model with default values. The order matters: the dictionary must exist before
        /// CorrectModelsValues indexes into it, or those lookups fail.
        /// </summary>
        public Dali102ViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = false;
            InitializeParameterDictionary();
            CorrectModelsValues();

            // Validation and correction are handed to Dali102ModelValidator through these
            // delegates; this class never invokes them itself.
            ValidateModelDelegate = Dali102ModelValidator.ValidateModel;
            CorrectModelDelegate = Dali102ModelValidator.ClampLevels;
        }

        /// <summary>
        /// Copy constructor, used only by Clone. It copies the partial-write flags and the
        /// per-parameter Is flags, then builds a new dictionary for this instance before calling
        /// base.Copy. It calls base.Copy rather than the override, so no type check runs and no
        /// InvokeViewModelChanged is raised. CorrectModelsValues is not called on this path.
        /// </summary>
        private Dali102ViewModelData(Dali102ViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // The delegates are set again here because this path does not go through the public
            // constructor.
            ValidateModelDelegate = Dali102ModelValidator.ValidateModel;
            CorrectModelDelegate = Dali102ModelValidator.ClampLevels;

            // These flags are plain properties, not dictionary entries, so the base copy does not
            // carry them and they must be copied one by one.
            IsReadingDuringPartialWrite = model.IsReadingDuringPartialWrite;
            IsPartialWrite = model.IsPartialWrite;

            IsPowerOnLevel = model.IsPowerOnLevel;
            IsSystemFailureLevel = model.IsSystemFailureLevel;
            IsMinLevel = model.IsMinLevel;
            IsMaxLevel = model.IsMaxLevel;
            IsFadeRate = model.IsFadeRate;
            IsFadeTime = model.IsFadeTime;
            IsExtendedFadeTimeBase = model.IsExtendedFadeTimeBase;
            IsExtendedFadeTimeMultiplier = model.IsExtendedFadeTimeMultiplier;
            IsShortAddress = model.IsShortAddress;
            IsOperatingMode = model.IsOperatingMode;
            IsGearGroups = model.IsGearGroups;

            IsScene0 = model.IsScene0;
            IsScene1 = model.IsScene1;
            IsScene2 = model.IsScene2;
            IsScene3 = model.IsScene3;
            IsScene4 = model.IsScene4;
            IsScene5 = model.IsScene5;
            IsScene6 = model.IsScene6;
            IsScene7 = model.IsScene7;
            IsScene8 = model.IsScene8;
            IsScene9 = model.IsScene9;
            IsScene10 = model.IsScene10;
            IsScene11 = model.IsScene11;
            IsScene12 = model.IsScene12;
            IsScene13 = model.IsScene13;
            IsScene14 = model.IsScene14;
            IsScene15 = model.IsScene15;

            // The dictionary is built before base.Copy, so the clone has its own parameter entries
            // when the copy runs.
            InitializeParameterDictionary();
            base.Copy(model);
        }

        /// <summary>
        /// Each accessor looks up and casts on every call and returns the live Parameter object
        /// held in the dictionary, so setting its Value changes the model directly.
        /// </summary>
        public Parameter<byte> PowerOnLevel        => (Parameter<byte>)Parameters[FeatureSet.Dali102.PowerOnLevel];
        public Parameter<byte> SystemFailureLevel  => (Parameter<byte>)Parameters[FeatureSet.Dali102.SystemFailureLevel];
        public Parameter<byte> MinLevel            => (Parameter<byte>)Parameters[FeatureSet.Dali102.MinLevel];
        public Parameter<byte> MaxLevel            => (Parameter<byte>)Parameters[FeatureSet.Dali102.MaxLevel];
        public Parameter<byte> FadeRate            => (Parameter<byte>)Parameters[FeatureSet.Dali102.FadeRate];
        public Parameter<byte> FadeTime            => (Parameter<byte>)Parameters[FeatureSet.Dali102.FadeTime];
        public Parameter<byte> ExtendedFadeTimeBase=> (Parameter<byte>)Parameters[FeatureSet.Dali102.ExtendedFadeTimeBase];
        public Parameter<byte> ExtendedFadeTimeMultiplier => (Parameter<byte>)Parameters[FeatureSet.Dali102.ExtendedFadeTimeMultiplier];
        public Parameter<byte> ShortAddress        => (Parameter<byte>)Parameters[FeatureSet.Dali102.ShortAddress];
        public Parameter<byte> OperatingMode       => (Parameter<byte>)Parameters[FeatureSet.Dali102.OperatingMode];
        
        /// <summary>
        /// Sixteen bool views over single bits of GearGroups. Example: with GearGroups.Value
        /// 0x8001, GearGroup0 (bit 15) and GearGroup15 (bit 0) read true and all others read false.
        /// Setting GearGroup1 to true then makes the value 0xC001.
        /// </summary>
        public bool GearGroup0   { get { return GetGearGroupState(0); }  set { SetGearGroupState(value, 0); } }
        public bool GearGroup1   { get { return GetGearGroupState(1); }  set { SetGearGroupState(value, 1); } }
        public bool GearGroup2   { get { return GetGearGroupState(2); }  set { SetGearGroupState(value, 2); } }
        public bool GearGroup3   { get { return GetGearGroupState(3); }  set { SetGearGroupState(value, 3); } }
        public bool GearGroup4   { get { return GetGearGroupState(4); }  set { SetGearGroupState(value, 4); } }
        public bool GearGroup5   { get { return GetGearGroupState(5); }  set { SetGearGroupState(value, 5); } }
        public bool GearGroup6   { get { return GetGearGroupState(6); }  set { SetGearGroupState(value, 6); } }
        public bool GearGroup7   { get { return GetGearGroupState(7); }  set { SetGearGroupState(value, 7); } }
        public bool GearGroup8   { get { return GetGearGroupState(8); }  set { SetGearGroupState(value, 8); } }
        public bool GearGroup9   { get { return GetGearGroupState(9); }  set { SetGearGroupState(value, 9); } }
        public bool GearGroup10  { get { return GetGearGroupState(10); } set { SetGearGroupState(value, 10); } }
        public bool GearGroup11  { get { return GetGearGroupState(11); } set { SetGearGroupState(value, 11); } }
        public bool GearGroup12  { get { return GetGearGroupState(12); } set { SetGearGroupState(value, 12); } }
        public bool GearGroup13  { get { return GetGearGroupState(13); } set { SetGearGroupState(value, 13); } }
        public bool GearGroup14  { get { return GetGearGroupState(14); } set { SetGearGroupState(value, 14); } }
        public bool GearGroup15  { get { return GetGearGroupState(15); } set { SetGearGroupState(value, 15); } }

        /// <summary>
        /// The bool group properties have no status of their own, so these two forward the status
        /// and message of the underlying GearGroups parameter.
        /// </summary>
        public ParameterStatus GearGroupsStatus => GearGroups.Status;
        public string GearGroupsStatusMessage => GearGroups.StatusMessage;

        /// <summary>
        /// Scene accessors follow the same pattern as above. The scene status helpers below find
        /// these entries by parameter name rather than through these properties.
        /// </summary>
        public Parameter<byte> Scene0    => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene0];
        public Parameter<byte> Scene1    => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene1];
        public Parameter<byte> Scene2    => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene2];
        public Parameter<byte> Scene3    => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene3];
        public Parameter<byte> Scene4    => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene4];
        public Parameter<byte> Scene5    => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene5];
        public Parameter<byte> Scene6    => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene6];
        public Parameter<byte> Scene7    => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene7];
        public Parameter<byte> Scene8    => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene8];
        public Parameter<byte> Scene9    => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene9];
        public Parameter<byte> Scene10   => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene10];
        public Parameter<byte> Scene11   => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene11];
        public Parameter<byte> Scene12   => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene12];
        public Parameter<byte> Scene13   => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene13];
        public Parameter<byte> Scene14   => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene14];
        public Parameter<byte> Scene15   => (Parameter<byte>)Parameters[FeatureSet.Dali102.Scene15];

        /// <summary>
        /// The only ushort parameter. The GearGroup properties read and modify its Value one bit at
        /// a time.
        /// </summary>
        public Parameter<ushort> GearGroups    => (Parameter<ushort>)Parameters[FeatureSet.Dali102.GearGroups];

        /// <summary>
        /// Within this class, these flags are only copied, by the clone constructor.
        /// </summary>
        public bool IsReadingDuringPartialWrite { get; set; }
        public bool IsPartialWrite { get; set; }
        public bool IsPowerOnLevel { get; set; }
        public bool IsSystemFailureLevel { get; set; }
        public bool IsMinLevel { get; set; }
        public bool IsMaxLevel { get; set; }
        public bool IsFadeRate { get; set; }
        public bool IsFadeTime { get; set; }
        public bool IsExtendedFadeTimeBase { get; set; }
        public bool IsExtendedFadeTimeMultiplier { get; set; }
        public bool IsShortAddress { get; set; }
        public bool IsOperatingMode { get; set; }
        public bool IsGearGroups { get; set; }
        public bool IsScene0 { get; set; }
        public bool IsScene1 { get; set; }
        public bool IsScene2 { get; set; }
        public bool IsScene3 { get; set; }
        public bool IsScene4 { get; set; }
        public bool IsScene5 { get; set; }
        public bool IsScene6 { get; set; }
        public bool IsScene7 { get; set; }
        public bool IsScene8 { get; set; }
        public bool IsScene9 { get; set; }
        public bool IsScene10 { get; set; }
        public bool IsScene11 { get; set; }
        public bool IsScene12 { get; set; }
        public bool IsScene13 { get; set; }
        public bool IsScene14 { get; set; }
        public bool IsScene15 { get; set; }

        /// <summary>
        /// Returns IInvalid if any parameter whose Name contains the literal "Scene" is invalid,
        /// and IValid otherwise, including when no name matches. The match is a substring test, so
        /// any parameter name containing that text counts.
        /// </summary>
        public ParameterStatus SceneParameterStatus()
        {
            return Parameters.Where(keyValuePair => keyValuePair.Value.Name.Contains("Scene")).Any(keyValuePair => keyValuePair.Value.Status == ParameterStatus.IInvalid)
                ? ParameterStatus.IInvalid : ParameterStatus.IValid;
        }

        /// <summary>
        /// Joins the StatusMessage of every invalid parameter whose Name contains
        /// FeatureSet.Dali102.Scene, with a newline before each one. Example: two invalid scenes
        /// with messages A and B give NewLine+A+NewLine+B, so a non-empty result always starts with
        /// a line break. With no invalid scenes it returns the empty string seed.
        /// </summary>
        public string SceneStatusMessage()
        {
            return Parameters.Where(keyValuePair => keyValuePair.Value.Name.Contains(FeatureSet.Dali102.Scene)).Where(keyValuePair => keyValuePair.Value.Status == ParameterStatus.IInvalid)
                .Aggregate(string.Empty, (current, keyValuePair) => current + Environment.NewLine + keyValuePair.Value.StatusMessage);
        }

        /// <summary>
        /// Returns a separate instance built by the private copy constructor.
        /// </summary>
        public override object Clone()
        {
            return new Dali102ViewModelData(this);
        }

        /// <summary>
        /// Accepts only another Dali102ViewModelData and throws ArgumentException with
        /// Strings.CopyingDataFailMessage for any other type, including null. After base.Copy it
        /// calls InvokeViewModelChanged(false), so listeners see the new values. The clone
        /// constructor skips this step.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            if (!(model is Dali102ViewModelData dali102ViewModelData))
            {
                throw new ArgumentException(Strings.CopyingDataFailMessage);
            }

            base.Copy(model);
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Returns false for null or any other model type. Otherwise the result comes entirely from
        /// EqualsWithParams, with both compare flags passed through unchanged.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (!(other is Dali102ViewModelData dali102ViewModelData))
            {
                return false;
            }

            var isModelsEquals = EqualsWithParams(dali102ViewModelData, compareEnable, compareConfiguration);

            return isModelsEquals;
        }

        /// <summary>
        /// Replaces Parameters with a new dictionary of 27 entries: ten byte parameters, the ushort
        /// GearGroups and sixteen byte scenes, each built with its own key as first argument. It is
        /// sealed, so both constructors that call it always run this body. It drops any earlier
        /// dictionary and values, which is why each constructor fills the new one right after. A
        /// duplicate key would make the collection initializer throw ArgumentException.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                { FeatureSet.Dali102.PowerOnLevel, new Parameter<byte>(FeatureSet.Dali102.PowerOnLevel, Strings.LocalizedText13, true, ushort.MaxValue, false) }, 
                { FeatureSet.Dali102.SystemFailureLevel, new Parameter<byte>(FeatureSet.Dali102.SystemFailureLevel, Strings.LocalizedText31, true, ushort.MaxValue, false) },
                { FeatureSet.Dali102.MinLevel, new Parameter<byte>(FeatureSet.Dali102.MinLevel, Strings.LocalizedText10, true, ushort.MaxValue, false) },
                { FeatureSet.Dali102.MaxLevel, new Parameter<byte>(FeatureSet.Dali102.MaxLevel, Strings.LocalizedText08, true, ushort.MaxValue, false) },
                { FeatureSet.Dali102.FadeRate, new Parameter<byte>(FeatureSet.Dali102.FadeRate, Strings.LocalizedText03, true, ushort.MaxValue, false) },
                { FeatureSet.Dali102.FadeTime, new Parameter<byte>(FeatureSet.Dali102.FadeTime, Strings.LocalizedText04, true, ushort.MaxValue, false) },
                { FeatureSet.Dali102.ExtendedFadeTimeBase, new Parameter<byte>(FeatureSet.Dali102.ExtendedFadeTimeBase, Strings.LocalizedText01, true, ushort.MaxValue, false) },
                { FeatureSet.Dali102.ExtendedFadeTimeMultiplier, new Parameter<byte>(FeatureSet.Dali102.ExtendedFadeTimeMultiplier, Strings.LocalizedText02, true, ushort.MaxValue, false) },
                { FeatureSet.Dali102.ShortAddress, new Parameter<byte>(FeatureSet.Dali102.ShortAddress, Strings.LocalizedText30, true, ushort.MaxValue, false) },
                { FeatureSet.Dali102.OperatingMode, new Parameter<byte>(FeatureSet.Dali102.OperatingMode, Strings.LocalizedText12, true, ushort.MaxValue, false) },
                { FeatureSet.Dali102.GearGroups, new Parameter<ushort>(FeatureSet.Dali102.GearGroups, Strings.LocalizedText05, true, ushort.MaxValue, false) },
                
                { FeatureSet.Dali102.Scene0, new Parameter<byte>(FeatureSet.Dali102.Scene0, Strings.LocalizedText14, true, ushort.MaxValue, false) },
                { FeatureSet.Dali102.Scene1, new Parameter<byte>(FeatureSet.Dali102.Scene1, Strings.LocalizedText15, true, ushort.MaxValue, false) },
                { FeatureSet.Dali102.Scene2, new Parameter<byte>(FeatureSet.Dali102.Scene2, Strings.LocalizedText22, true, ushort.MaxValue, false) },
                { FeatureSet.Dali102.Scene3, new Parameter<byte>(FeatureSet.Dali102.Scene3, Strings.LocalizedText23, true, ushort.MaxValue, false) },
                { FeatureSet.Dali102.Scene4, new Parameter<byte>(FeatureSet.Dali102.Scene4, Strings.LocalizedText24, true, ushort.MaxValue, false) },
                { FeatureSet.Dali102.Scene5, new Parameter<byte>(FeatureSet.Dali102.Scene5, Strings.LocalizedText25, true, ushort.MaxValue, false) },
                { FeatureSet.Dali102.Scene6, new Parameter<byte>(FeatureSet.Dali102.Scene6, Strings.LocalizedText26, true, ushort.MaxValue, false) },
                { FeatureSet.Dali102.Scene7, new Parameter<byte>(FeatureSet.Dali102.Scene7, Strings.LocalizedText27, true, ushort.MaxValue, false) },
                { FeatureSet.Dali102.Scene8, new Parameter<byte>(FeatureSet.Dali102.Scene8, Strings.LocalizedText28, true, ushort.MaxValue, false) },
                { FeatureSet.Dali102.Scene9, new Parameter<byte>(FeatureSet.Dali102.Scene9, Strings.LocalizedText29, true, ushort.MaxValue, false) },
                { FeatureSet.Dali102.Scene10, new Parameter<byte>(FeatureSet.Dali102.Scene10, Strings.LocalizedText16, true, ushort.MaxValue, false) },
                { FeatureSet.Dali102.Scene11, new Parameter<byte>(FeatureSet.Dali102.Scene11, Strings.LocalizedText17, true, ushort.MaxValue, false) },
                { FeatureSet.Dali102.Scene12, new Parameter<byte>(FeatureSet.Dali102.Scene12, Strings.LocalizedText18, true, ushort.MaxValue, false) },
                { FeatureSet.Dali102.Scene13, new Parameter<byte>(FeatureSet.Dali102.Scene13, Strings.LocalizedText19, true, ushort.MaxValue, false) },
                { FeatureSet.Dali102.Scene14, new Parameter<byte>(FeatureSet.Dali102.Scene14, Strings.LocalizedText20, true, ushort.MaxValue, false) },
                { FeatureSet.Dali102.Scene15, new Parameter<byte>(FeatureSet.Dali102.Scene15, Strings.LocalizedText21, true, ushort.MaxValue, false) }
            };
        }

        /// <summary>
        /// Sets ranges and starting values on a fresh dictionary. PowerOnLevel and
        /// SystemFailureLevel run 0 to 255 and start at 254. MinLevel starts at 0 with Min 0, and
        /// MaxLevel starts at 254 with Max 254. FadeRate runs 1 to 15 and starts at 7. FadeTime and
        /// ExtendedFadeTimeBase run 0 to 15 and start at 0, and ExtendedFadeTimeMultiplier runs 0
        /// to 4 and starts at 0. ShortAddress runs 0 to 255 and starts at 255, and OperatingMode
        /// runs 0 to 255 and starts at 128. GearGroups spans the full ushort range and starts at 0,
        /// so no group is set. Each scene runs 0 to 255 and starts at 255.
        /// </summary>
        private void CorrectModelsValues()
        {
            // PowerOnLevel
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.PowerOnLevel]).Max = MaskValue;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.PowerOnLevel]).Min = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.PowerOnLevel]).Value = DefaultLevelValue;

            // SystemFailureLevel
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.SystemFailureLevel]).Max = MaskValue;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.SystemFailureLevel]).Min = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.SystemFailureLevel]).Value = DefaultLevelValue;

            // MinLevel
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.MinLevel]).Min = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.MinLevel]).Value = 0;

            // MaxLevel
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.MaxLevel]).Max = DefaultLevelValue;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.MaxLevel]).Value = DefaultLevelValue;

            // FadeRate
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.FadeRate]).Max = 15;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.FadeRate]).Min = 1;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.FadeRate]).Value = 7;

            // FadeTime
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.FadeTime]).Max = 15;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.FadeTime]).Min = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.FadeTime]).Value = 0;

            // ExtendedFadeTimeBase
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.ExtendedFadeTimeBase]).Max = 15;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.ExtendedFadeTimeBase]).Min = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.ExtendedFadeTimeBase]).Value = 0;

            // ExtendedFadeTimeMultiplier
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.ExtendedFadeTimeMultiplier]).Max = 4;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.ExtendedFadeTimeMultiplier]).Min = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.ExtendedFadeTimeMultiplier]).Value = 0;

            // ShortAddress
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.ShortAddress]).Max = MaskValue;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.ShortAddress]).Min = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.ShortAddress]).Value = MaskValue;

            // OperatingMode
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.OperatingMode]).Max = MaskValue;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.OperatingMode]).Min = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.OperatingMode]).Value = DefaultOperatingModeValue;

            // GearGroups
            ((Parameter<ushort>)Parameters[FeatureSet.Dali102.GearGroups]).Max = ushort.MaxValue;
            ((Parameter<ushort>)Parameters[FeatureSet.Dali102.GearGroups]).Min = 0;
            ((Parameter<ushort>)Parameters[FeatureSet.Dali102.GearGroups]).Value = 0;

            // Scene0
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene0]).Min = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene0]).Max = MaskValue;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene0]).Value = MaskValue;

            // Scene1
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene1]).Min = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene1]).Max = MaskValue;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene1]).Value = MaskValue;

            // Scene2
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene2]).Min = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene2]).Max = MaskValue;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene2]).Value = MaskValue;

            // Scene3
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene3]).Min = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene3]).Max = MaskValue;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene3]).Value = MaskValue;

            // Scene4
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene4]).Min = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene4]).Max = MaskValue;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene4]).Value = MaskValue;

            // Scene5
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene5]).Min = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene5]).Max = MaskValue;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene5]).Value = MaskValue;

            // Scene6
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene6]).Min = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene6]).Max = MaskValue;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene6]).Value = MaskValue;

            // Scene7
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene7]).Min = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene7]).Max = MaskValue;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene7]).Value = MaskValue;

            // Scene8
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene8]).Min = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene8]).Max = MaskValue;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene8]).Value = MaskValue;

            // Scene9
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene9]).Min = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene9]).Max = MaskValue;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene9]).Value = MaskValue;

            // Scene10
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene10]).Min = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene10]).Max = MaskValue;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene10]).Value = MaskValue;

            // Scene11
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene11]).Min = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene11]).Max = MaskValue;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene11]).Value = MaskValue;

            // Scene12
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene12]).Min = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene12]).Max = MaskValue;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene12]).Value = MaskValue;

            // Scene13
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene13]).Min = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene13]).Max = MaskValue;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene13]).Value = MaskValue;

            // Scene14
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene14]).Min = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene14]).Max = MaskValue;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene14]).Value = MaskValue;

            // Scene15
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene15]).Min = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene15]).Max = MaskValue;
            ((Parameter<byte>)Parameters[FeatureSet.Dali102.Scene15]).Value = MaskValue;
        }

        /// <summary>
        /// Tests one bit using a power of two that is computed as a double and cast to int.
        /// Example: group 3 gives 2^(15-3) = 4096 = 0x1000, so it reads true whenever bit 12 of
        /// GearGroups.Value is set. The GearGroup properties call it only with 0 to 15.
        /// </summary>
        private bool GetGearGroupState(int groupNumber)
        {
            var position = (int)Math.Pow(2, (LastGearGroup - groupNumber));

            // The ushort value widens to int for the AND, so any set bit gives a positive result.
            return (GearGroups.Value & position) > 0;
        }

        /// <summary>
        /// Read-modify-write on GearGroups.Value that changes one bit and leaves the other fifteen
        /// as they were.
        /// </summary>
        private void SetGearGroupState(bool valueToSet, int groupNumber)
        {
            int mask;

            if (valueToSet)
            {
                // Example: group 2 gives 1 << 13 = 0x2000, which is ORed into the current value.
                mask = 1 << (LastGearGroup - groupNumber);
                GearGroups.Value |= (ushort)mask;
            }
            else
            {
                // Clearing uses the inverted bit. The ~ operator on an int gives a negative
                // number, such as 0xFFFF7FFF for group 0. The cast to ushort in the default
                // unchecked context keeps the low 16 bits, 0x7FFF, so only bit 15 is cleared.
                mask = ~(1 << (LastGearGroup - groupNumber));
                GearGroups.Value &= (ushort)mask;
            }
        }
    }
}
