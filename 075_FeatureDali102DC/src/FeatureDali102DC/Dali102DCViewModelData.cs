using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

namespace FeatureDali102DC
{
    /// <summary>
    /// Represent View Model Data of the DALI 102 DC feature with two sets of control gear parameters.
    /// </summary>
    public class Dali102DCViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Constructor with given featureID, readable feature name and version of a feature.
        /// </summary>
        /// <param name="featureId">Unique feature identifier.</param>
        /// <param name="readableName">Readable feature name.</param>
        /// <param name="featureVersion">Feature version.</param>
        /// <param name="featureIdExtension">Unique feature identifier extension.</param>
        public Dali102DCViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // HasEnabled is set before the parameters are built, so this feature never shows an
            // enable switch.
            HasEnabled = false;
            // The dictionary must exist before InitModel, because every parameter property
            // InitModel touches looks up its entry in Parameters and would fail on a missing key.
            InitializeParameterDictionary();
            // InitModel sets the range and default of every parameter in both sets. This
            // constructor calls it; the copy constructor does not.
            InitModel();
            // The normalize and validate delegates are attached only after the model holds its
            // defaults, so they never run against an empty dictionary.
            CorrectModelDelegate = new ViewModelValidator.CorrectModel(Dali102DCModelValidator.NormalizeModel);
            ValidateModelDelegate = new ViewModelValidator.ValidateModel(Dali102DCModelValidator.ValidateModel);

        }
        /// <summary>
        /// Constructor to create deep copy of given Dali 102 DC view model.
        /// </summary>
        /// <param name="model"> Model to be copied.</param>
        private Dali102DCViewModelData(Dali102DCViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // The copy constructor attaches the validate delegate first and the correct delegate
            // only after the dictionary is rebuilt. Both point to the same validator methods as
            // the public constructor.
            ValidateModelDelegate = new ViewModelValidator.ValidateModel(Dali102DCModelValidator.ValidateModel);

            // The enable flags are plain properties, not Parameters, so base.Copy does not reach
            // them and each one is copied here by hand. A new Is... flag must be added to this
            // list, or clones will lose it.
            IsPowerOnLevel_1 = model.IsPowerOnLevel_1;
            IsSystemFailureLevel_1 = model.IsSystemFailureLevel_1;
            IsMinLevel_1 = model.IsMinLevel_1;

            IsPowerOnLevel_2 = model.IsPowerOnLevel_2;
            IsSystemFailureLevel_2 = model.IsSystemFailureLevel_2;
            IsMinLevel_2 = model.IsMinLevel_2;

            IsMaxLevel_1 = model.IsMaxLevel_1;
            IsFadeRate_1 = model.IsFadeRate_1;
            IsFadeTime_1 = model.IsFadeTime_1;

            IsMaxLevel_2 = model.IsMaxLevel_2;
            IsFadeRate_2 = model.IsFadeRate_2;
            IsFadeTime_2 = model.IsFadeTime_2;

            IsExtendedFadeTimeBase_1 = model.IsExtendedFadeTimeBase_1;
            IsExtendedFadeTimeMultiplier_1 = model.IsExtendedFadeTimeMultiplier_1;
            IsShortAddress_1 = model.IsShortAddress_1;

            IsExtendedFadeTimeBase_2 = model.IsExtendedFadeTimeBase_2;
            IsExtendedFadeTimeMultiplier_2 = model.IsExtendedFadeTimeMultiplier_2;
            IsShortAddress_2 = model.IsShortAddress_2;

            IsOperatingMode_1 = model.IsOperatingMode_1;
            IsGearGroups_1 = model.IsGearGroups_1;
            IsScene0_1 = model.IsScene0_1;

            IsOperatingMode_2 = model.IsOperatingMode_2;
            IsGearGroups_2 = model.IsGearGroups_2;
            IsScene0_2 = model.IsScene0_2;

            IsScene1_1 = model.IsScene1_1;
            IsScene2_1 = model.IsScene2_1;
            IsScene3_1 = model.IsScene3_1;
         
            IsScene1_2 = model.IsScene1_2;
            IsScene2_2 = model.IsScene2_2;
            IsScene3_2 = model.IsScene3_2;

            IsScene4_1 = model.IsScene4_1;
            IsScene5_1 = model.IsScene5_1;
            IsScene6_1 = model.IsScene6_1;
            
            IsScene4_2 = model.IsScene4_2;
            IsScene5_2 = model.IsScene5_2;
            IsScene6_2 = model.IsScene6_2;

            IsScene7_1 = model.IsScene7_1;
            IsScene8_1 = model.IsScene8_1;
            IsScene9_1 = model.IsScene9_1;

            IsScene7_2 = model.IsScene7_2;
            IsScene8_2 = model.IsScene8_2;
            IsScene9_2 = model.IsScene9_2;

            IsScene10_1 = model.IsScene10_1;
            IsScene11_1 = model.IsScene11_1;
            IsScene12_1 = model.IsScene12_1;

            IsScene10_2 = model.IsScene10_2;
            IsScene11_2 = model.IsScene11_2;
            IsScene12_2 = model.IsScene12_2;

            IsScene13_1 = model.IsScene13_1;
            IsScene14_1 = model.IsScene14_1;
            IsScene15_1 = model.IsScene15_1;

            IsScene13_2 = model.IsScene13_2;
            IsScene14_2 = model.IsScene14_2;
            IsScene15_2 = model.IsScene15_2;

            // Parameters is rebuilt so that this instance holds its own Parameter objects, not the
            // source's. This must happen before base.Copy, which works on this instance's
            // dictionary.
            InitializeParameterDictionary();

            CorrectModelDelegate = new ViewModelValidator.CorrectModel(Dali102DCModelValidator.NormalizeModel);
            // The partial-write flags are also plain properties, so they are copied by hand like
            // the enable flags.
            IsPartialWrite = model.IsPartialWrite;
            IsReadingDuringPartialWrite = model.IsReadingDuringPartialWrite;

            // base.Copy runs last, after the dictionary and the flags are in place, so the
            // parameter contents are taken from the source model.
            base.Copy(model);
        }

        /// <summary>
        /// DALI 102 DC Power On Level 1 parameter.
        /// </summary>
        public Parameter<byte> PowerOnLevel
        {
            // Each accessor casts the dictionary entry to its generic type. The gear group entries
            // are Parameter<ushort>, and every other entry is Parameter<byte>. A mismatch throws
            // InvalidCastException, and a key missing from InitializeParameterDictionary throws
            // KeyNotFoundException.
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.PowerOnLevel_1]; }
        }

        /// <summary>
        /// DALI 102 DC Power On Level 2 parameter.
        /// </summary>
        public Parameter<byte> PowerOnLevel_2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.PowerOnLevel_2]; }
        }

        /// <summary>
        /// DALI 102 DC System Failure Level 1 parameter.
        /// </summary>
        public Parameter<byte> SystemFailureLevel
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.SystemFailureLevel_1]; }
        }
        
        /// <summary>
        /// DALI 102 DC System Failure Level 2 parameter.
        /// </summary>
        public Parameter<byte> SystemFailureLevel_2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.SystemFailureLevel_2]; }
        }
        
        /// <summary>
        /// DALI 102 DC Min Level 1 parameter.
        /// </summary>
        public Parameter<byte> MinLevel
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.MinLevel_1]; }
        }
        
        /// <summary>
        /// DALI 102 DC Min Level 2 parameter.
        /// </summary>
        public Parameter<byte> MinLevel_2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.MinLevel_2]; }
        }
        
        /// <summary>
        /// DALI 102 DC Max Level 1 parameter.
        /// </summary>
        public Parameter<byte> MaxLevel
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.MaxLevel_1]; }
        }
        
        /// <summary>
        /// DALI 102 DC Max Level 2 parameter.
        /// </summary>
        public Parameter<byte> MaxLevel_2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.MaxLevel_2]; }
        }
        
        /// <summary>
        /// DALI 102 DC Fade Rate 1 parameter.
        /// </summary>
        public Parameter<byte> FadeRate
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.FadeRate_1]; }
        }
        
        /// <summary>
        /// DALI 102 DC Fade Rate 2 parameter.
        /// </summary>
        public Parameter<byte> FadeRate_2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.FadeRate_2]; }
        }
        
        /// <summary>
        /// DALI 102 DC Fade Time 1 parameter.
        /// </summary>
        public Parameter<byte> FadeTime
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.FadeTime_1]; }
        }
        
        /// <summary>
        /// DALI 102 DC Fade Time 2 parameter.
        /// </summary>
        public Parameter<byte> FadeTime_2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.FadeTime_2]; }
        }
        
        /// <summary>
        /// DALI 102 DC Extended Fade Time Base 1 parameter.
        /// </summary>
        public Parameter<byte> ExtendedFadeTimeBase
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.ExtendedFadeTimeBase_1]; }
        }
        
        /// <summary>
        /// DALI 102 DC Extended Fade Time Base 2 parameter.
        /// </summary>
        public Parameter<byte> ExtendedFadeTimeBase_2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.ExtendedFadeTimeBase_2]; }
        }
        
        /// <summary>
        /// DALI 102 DC Extended Fade Time Multiplier 1 parameter.
        /// </summary>
        public Parameter<byte> ExtendedFadeTimeMultiplier
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.ExtendedFadeTimeMultiplier_1]; }
        }
        
        /// <summary>
        /// DALI 102 DC Extended Fade Time Multiplier 2 parameter.
        /// </summary>
        public Parameter<byte> ExtendedFadeTimeMultiplier_2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.ExtendedFadeTimeMultiplier_2]; }
        }
        
        /// <summary>
        /// DALI 102 DC Short Address 1 parameter.
        /// </summary>
        public Parameter<byte> ShortAddress
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.ShortAddress_1]; }
        }
        
        /// <summary>
        /// DALI 102 DC Short Address 2 parameter.
        /// </summary>
        public Parameter<byte> ShortAddress_2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.ShortAddress_2]; }
        }
        
        /// <summary>
        /// DALI 102 DC Operating Mode 1 parameter.
        /// </summary>
        public Parameter<byte> OperatingMode
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.OperatingMode_1]; }
        }
        
        /// <summary>
        /// DALI 102 DC Operating Mode 2 parameter.
        /// </summary>
        public Parameter<byte> OperatingMode_2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.OperatingMode_2]; }
        }
        
        /// <summary>
        /// DALI 102 DC Reading During Partial Write parameter.
        /// </summary>
        public bool IsReadingDuringPartialWrite { get; set; }
    
        /// <summary>
        /// DALI 102 DC Partial Write parameter.
        /// </summary>
        public bool IsPartialWrite { get; set; }
        
        /// <summary>
        /// DALI 102 DC Power On Level 1 Enabled.
        /// </summary>
        public bool IsPowerOnLevel_1 { get; set; }

        /// <summary>
        /// DALI 102 DC Power On Level 2 Enabled.
        /// </summary>
        public bool IsPowerOnLevel_2 { get; set; }
        
        /// <summary>
        /// DALI 102 DC System Failure Level 1 Enabled.
        /// </summary>
        public bool IsSystemFailureLevel_1 { get; set; }

        /// <summary>
        /// DALI 102 DC System Failure Level 2 Enabled.
        /// </summary>
        public bool IsSystemFailureLevel_2 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Min Level 1 Enabled.
        /// </summary>
        public bool IsMinLevel_1 { get; set; }

        /// <summary>
        /// DALI 102 DC Min Level 2 Enabled.
        /// </summary>
        public bool IsMinLevel_2 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Max Level 1 Enabled.
        /// </summary>
        public bool IsMaxLevel_1 { get; set; }

        /// <summary>
        /// DALI 102 DC Max Level 2 Enabled.
        /// </summary>
        public bool IsMaxLevel_2 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Fade Rate 1 Enabled.
        /// </summary>
        public bool IsFadeRate_1 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Fade Time 1 Enabled.
        /// </summary>
        public bool IsFadeTime_1 { get; set; }

        /// <summary>
        /// DALI 102 DC Extended Fade Time Base 1 Enabled.
        /// </summary>
        public bool IsExtendedFadeTimeBase_1 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Extended Fade Time Multiplier 1 Enabled.
        /// </summary>
        public bool IsExtendedFadeTimeMultiplier_1 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Short Address 1 Enabled.
        /// </summary>
        public bool IsShortAddress_1 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Operating Mode 1 Enabled.
        /// </summary>
        public bool IsOperatingMode_1 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Gear Groups 1 Enabled.
        /// </summary>
        public bool IsGearGroups_1 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 0 1 Enabled.
        /// </summary>
        public bool IsScene0_1 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 1 1 Enabled.
        /// </summary>
        public bool IsScene1_1 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 2 1 Enabled.
        /// </summary>
        public bool IsScene2_1 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 3 1 Enabled.
        /// </summary>
        public bool IsScene3_1 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 4 1 Enabled.
        /// </summary>
        public bool IsScene4_1 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 5 1 Enabled.
        /// </summary>
        public bool IsScene5_1 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 6 1 Enabled.
        /// </summary>
        public bool IsScene6_1 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 7 1 Enabled.
        /// </summary>
        public bool IsScene7_1 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 8 1 Enabled.
        /// </summary>
        public bool IsScene8_1 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 9 1 Enabled.
        /// </summary>
        public bool IsScene9_1 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 10 1 Enabled.
        /// </summary>
        public bool IsScene10_1 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 11 1 Enabled.
        /// </summary>
        public bool IsScene11_1 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 12 1 Enabled.
        /// </summary>
        public bool IsScene12_1 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 13 1 Enabled.
        /// </summary>
        public bool IsScene13_1 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 14 1 Enabled.
        /// </summary>
        public bool IsScene14_1 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 15 1 Enabled.
        /// </summary>
        public bool IsScene15_1 { get; set; }

        /// <summary>
        /// DALI 102 DC Fade Rate 2 Enabled.
        /// </summary>
        public bool IsFadeRate_2 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Fade Time 2 Enabled.
        /// </summary>
        public bool IsFadeTime_2 { get; set; }

        /// <summary>
        /// DALI 102 DC Extended Fade Time Base 2 Enabled.
        /// </summary>
        public bool IsExtendedFadeTimeBase_2 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Extended Fade Time Multiplier 2 Enabled.
        /// </summary>
        public bool IsExtendedFadeTimeMultiplier_2 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Short Address 2 Enabled.
        /// </summary>
        public bool IsShortAddress_2 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Operating Mode 2 Enabled.
        /// </summary>
        public bool IsOperatingMode_2 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Gear Groups 2 Enabled.
        /// </summary>
        public bool IsGearGroups_2 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 0 2 Enabled.
        /// </summary>
        public bool IsScene0_2 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 1 2 Enabled.
        /// </summary>
        public bool IsScene1_2 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 2 2 Enabled.
        /// </summary>
        public bool IsScene2_2 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 3 2 Enabled.
        /// </summary>
        public bool IsScene3_2 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 4 2 Enabled.
        /// </summary>
        public bool IsScene4_2 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 5 2 Enabled.
        /// </summary>
        public bool IsScene5_2 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 6 2 Enabled.
        /// </summary>
        public bool IsScene6_2 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 7 2 Enabled.
        /// </summary>
        public bool IsScene7_2 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 8 2 Enabled.
        /// </summary>
        public bool IsScene8_2 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 9 2 Enabled.
        /// </summary>
        public bool IsScene9_2 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 10 2 Enabled.
        /// </summary>
        public bool IsScene10_2 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 11 2 Enabled.
        /// </summary>
        public bool IsScene11_2 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 12 2 Enabled.
        /// </summary>
        public bool IsScene12_2 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 13 2 Enabled.
        /// </summary>
        public bool IsScene13_2 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 14 2 Enabled.
        /// </summary>
        public bool IsScene14_2 { get; set; }
        
        /// <summary>
        /// DALI 102 DC Scene 15 2 Enabled.
        /// </summary>
        public bool IsScene15_2 { get; set; }

        /// <summary>
        /// DALI 102 DC GearGroup_0 boolean parameter.
        /// </summary>
        public bool GearGroup0
        {
            // The group properties in each set read and write single bits of one ushort.
            // GearGroup0 through GearGroup15 use GearGroups, and the _2 variants use GearGroups_2.
            get { return GetBitValue(0); }
            set { SetBitValue(value, 0); }
        }

        /// <summary>
        /// DALI 102 DC GearGroup_0_2 boolean parameter.
        /// </summary>
        public bool GearGroup0_2
        {
            get { return GetBitValue_2(0); }
            set { SetBitValue_2(value, 0); }
        }



        /// <summary>
        /// DALI 102 DC GearGroup_01 boolean parameter.
        /// </summary>
        public bool GearGroup1
        {
            get { return GetBitValue(1); }
            set { SetBitValue(value, 1); }
        }

        /// <summary>
        /// DALI 102 DC GearGroup_1_2 boolean parameter.
        /// </summary>
        public bool GearGroup1_2
        {
            get { return GetBitValue_2(1); }
            set { SetBitValue_2(value, 1); }
        }
        
        /// <summary>
        /// DALI 102 DC GearGroup_2 boolean parameter.
        /// </summary>
        public bool GearGroup2
        {
            get { return GetBitValue(2); }
            set { SetBitValue(value, 2); }
        }

        /// <summary>
        /// DALI 102 DC GearGroup_2_2 boolean parameter.
        /// </summary>
        public bool GearGroup2_2
        {
            get { return GetBitValue_2(2); }
            set { SetBitValue_2(value, 2); }
        }
        
        /// <summary>
        /// DALI 102 DC GearGroup_3 boolean parameter.
        /// </summary>
        public bool GearGroup3
        {
            get { return GetBitValue(3); }
            set { SetBitValue(value, 3); }
        }

        /// <summary>
        /// DALI 102 DC GearGroup_3_2 boolean parameter.
        /// </summary>
        public bool GearGroup3_2
        {
            get { return GetBitValue_2(3); }
            set { SetBitValue_2(value, 3); }
        }
        
        /// <summary>
        /// DALI 102 DC GearGroup_4 boolean parameter.
        /// </summary>
        public bool GearGroup4
        {
            get { return GetBitValue(4); }
            set { SetBitValue(value, 4); }
        }

        /// <summary>
        /// DALI 102 DC GearGroup_4_2 boolean parameter.
        /// </summary>
        public bool GearGroup4_2
        {
            get { return GetBitValue_2(4); }
            set { SetBitValue_2(value, 4); }
        }
        
        /// <summary>
        /// DALI 102 DC GearGroup_5 boolean parameter.
        /// </summary>
        public bool GearGroup5
        {
            get { return GetBitValue(5); }
            set { SetBitValue(value, 5); }
        }

        /// <summary>
        /// DALI 102 DC GearGroup_5_2 boolean parameter.
        /// </summary>
        public bool GearGroup5_2
        {
            get { return GetBitValue_2(5); }
            set { SetBitValue_2(value, 5); }
        }
        
        /// <summary>
        /// DALI 102 DC GearGroup_6 boolean parameter.
        /// </summary>
        public bool GearGroup6
        {
            get { return GetBitValue(6); }
            set { SetBitValue(value, 6); }
        }

        /// <summary>
        /// DALI 102 DC GearGroup_6_2 boolean parameter.
        /// </summary>
        public bool GearGroup6_2
        {
            get { return GetBitValue_2(6); }
            set { SetBitValue_2(value, 6); }
        }
        
        /// <summary>
        /// DALI 102 DC GearGroup_7 boolean parameter.
        /// </summary>
        public bool GearGroup7
        {
            get { return GetBitValue(7); }
            set { SetBitValue(value, 7); }
        }

        /// <summary>
        /// DALI 102 DC GearGroup_7_2 boolean parameter.
        /// </summary>
        public bool GearGroup7_2
        {
            get { return GetBitValue_2(7); }
            set { SetBitValue_2(value, 7); }
        }
        
        /// <summary>
        /// DALI 102 DC GearGroup_8 boolean parameter.
        /// </summary>
        public bool GearGroup8
        {
            get { return GetBitValue(8); }
            set { SetBitValue(value, 8); }
        }

        /// <summary>
        /// DALI 102 DC GearGroup_8_2 boolean parameter.
        /// </summary>
        public bool GearGroup8_2
        {
            get { return GetBitValue_2(8); }
            set { SetBitValue_2(value, 8); }
        }
        
        /// <summary>
        /// DALI 102 DC GearGroup_9 boolean parameter.
        /// </summary>
        public bool GearGroup9
        {
            get { return GetBitValue(9); }
            set { SetBitValue(value, 9); }
        }

        /// <summary>
        /// DALI 102 DC GearGroup_9_2 boolean parameter.
        /// </summary>
        public bool GearGroup9_2
        {
            get { return GetBitValue_2(9); }
            set { SetBitValue_2(value, 9); }
        }
        
        /// <summary>
        /// DALI 102 DC GearGroup_10 boolean parameter.
        /// </summary>
        public bool GearGroup10
        {
            get { return GetBitValue(10); }
            set { SetBitValue(value, 10); }
        }

        /// <summary>
        /// DALI 102 DC GearGroup_10_2 boolean parameter.
        /// </summary>
        public bool GearGroup10_2
        {
            get { return GetBitValue_2(10); }
            set { SetBitValue_2(value, 10); }
        }
        
        /// <summary>
        /// DALI 102 DC GearGroup_11 boolean parameter.
        /// </summary>
        public bool GearGroup11
        {
            get { return GetBitValue(11); }
            set { SetBitValue(value, 11); }
        }

        /// <summary>
        /// DALI 102 DC GearGroup_11_2 boolean parameter.
        /// </summary>
        public bool GearGroup11_2
        {
            get { return GetBitValue_2(11); }
            set { SetBitValue_2(value, 11); }
        }
        
        /// <summary>
        /// DALI 102 DC GearGroup_12 boolean parameter.
        /// </summary>
        public bool GearGroup12
        {
            get { return GetBitValue(12); }
            set { SetBitValue(value, 12); }
        }

        /// <summary>
        /// DALI 102 DC GearGroup_12_2 boolean parameter.
        /// </summary>
        public bool GearGroup12_2
        {
            get { return GetBitValue_2(12); }
            set { SetBitValue_2(value, 12); }
        }
        
        /// <summary>
        /// DALI 102 DC GearGroup_13 boolean parameter.
        /// </summary>
        public bool GearGroup13
        {
            get { return GetBitValue(13); }
            set { SetBitValue(value, 13); }
        }

        /// <summary>
        /// DALI 102 DC GearGroup_13_2 boolean parameter.
        /// </summary>
        public bool GearGroup13_2
        {
            get { return GetBitValue_2(13); }
            set { SetBitValue_2(value, 13); }
        }
        
        /// <summary>
        /// DALI 102 DC GearGroup_14 boolean parameter.
        /// </summary>
        public bool GearGroup14
        {
            get { return GetBitValue(14); }
            set { SetBitValue(value, 14); }
        }

        /// <summary>
        /// DALI 102 DC GearGroup_14_2 boolean parameter.
        /// </summary>
        public bool GearGroup14_2
        {
            get { return GetBitValue_2(14); }
            set { SetBitValue_2(value, 14); }
        }
        
        /// <summary>
        /// DALI 102 DC GearGroup_15 boolean parameter.
        /// </summary>
        public bool GearGroup15
        {
            get { return GetBitValue(15); }
            set { SetBitValue(value, 15); }
        }

        /// <summary>
        /// DALI 102 DC GearGroup_15_2 boolean parameter.
        /// </summary>
        public bool GearGroup15_2
        {
            get { return GetBitValue_2(15); }
            set { SetBitValue_2(value, 15); }
        }

        /// <summary>
        /// DALI 102 DC GearGroups status parameter.
        /// </summary>
        public ParameterStatus GearGroupsStatus { get { return GearGroups.Status; } }

        /// <summary>
        /// DALI 102 DC GearGroups status message parameter.
        /// </summary>
        public string GearGroupsStatusMessage { get { return GearGroups.StatusMessage; } }

        /// <summary>
        /// DALI 102 DC GearGroups status parameter.
        /// </summary>
        public ParameterStatus GearGroupsStatus2 { get { return GearGroups_2.Status; } }

        /// <summary>
        /// DALI 102 DC GearGroups status message parameter.
        /// </summary>
        public string GearGroupsStatusMessage2 { get { return GearGroups_2.StatusMessage; } }

        /// <summary>
        /// DALI 102 DC Scene0 parameter.
        /// </summary>
        public Parameter<byte> Scene0
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene0_1]; }
        }

        /// <summary>
        /// DALI 102 DC Scene0 2 parameter.
        /// </summary>
        public Parameter<byte> Scene0_2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene0_2]; }
        }

        /// <summary>
        /// DALI 102 DC Scene1 parameter.
        /// </summary>
        public Parameter<byte> Scene1
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene1_1]; }
        }

        /// <summary>
        /// DALI 102 DC Scene1 2 parameter.
        /// </summary>
        public Parameter<byte> Scene1_2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene1_2]; }
        }

        /// <summary>
        /// DALI 102 DC Scene2 parameter.
        /// </summary>
        public Parameter<byte> Scene2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene2_1]; }
        }

        /// <summary>
        /// DALI 102 DC Scene2 2 parameter.
        /// </summary>
        public Parameter<byte> Scene2_2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene2_2]; }
        }

        /// <summary>
        /// DALI 102 DC Scene3 parameter.
        /// </summary>
        public Parameter<byte> Scene3
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene3_1]; }
        }

        /// <summary>
        /// DALI 102 DC Scene3_2 parameter.
        /// </summary>
        public Parameter<byte> Scene3_2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene3_2]; }
        }

        /// <summary>
        /// DALI 102 DC Scene4 parameter.
        /// </summary>
        public Parameter<byte> Scene4
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene4_1]; }
        }

        /// <summary>
        /// DALI 102 DC Scene4_2 parameter.
        /// </summary>
        public Parameter<byte> Scene4_2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene4_2]; }
        }

        /// <summary>
        /// DALI 102 DC Scene5 parameter.
        /// </summary>
        public Parameter<byte> Scene5
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene5_1]; }
        }

        /// <summary>
        /// DALI 102 DC Scene5_2 parameter.
        /// </summary>
        public Parameter<byte> Scene5_2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene5_2]; }
        }

        /// <summary>
        /// DALI 102 DC Scene6 parameter.
        /// </summary>
        public Parameter<byte> Scene6
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene6_1]; }
        }

        /// <summary>
        /// DALI 102 DC Scene6_2 parameter.
        /// </summary>
        public Parameter<byte> Scene6_2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene6_2]; }
        }

        /// <summary>
        /// DALI 102 DC Scene7 parameter.
        /// </summary>
        public Parameter<byte> Scene7
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene7_1]; }
        }

        /// <summary>
        /// DALI 102 DC Scene7 2 parameter.
        /// </summary>
        public Parameter<byte> Scene7_2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene7_2]; }
        }

        /// <summary>
        /// DALI 102 DC Scene8 parameter.
        /// </summary>
        public Parameter<byte> Scene8
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene8_1]; }
        }

        /// <summary>
        /// DALI 102 DC Scene8 2 parameter.
        /// </summary>
        public Parameter<byte> Scene8_2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene8_2]; }
        }

        /// <summary>
        /// DALI 102 DC Scene9 parameter.
        /// </summary>
        public Parameter<byte> Scene9
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene9_1]; }
        }

        /// <summary>
        /// DALI 102 DC Scene9 2 parameter.
        /// </summary>
        public Parameter<byte> Scene9_2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene9_2]; }
        }

        /// <summary>
        /// DALI 102 DC Scene10 parameter.
        /// </summary>
        public Parameter<byte> Scene10
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene10_1]; }
        }

        /// <summary>
        /// DALI 102 DC Scene10 2 parameter.
        /// </summary>
        public Parameter<byte> Scene10_2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene10_2]; }
        }

        /// <summary>
        /// DALI 102 DC Scene11 parameter.
        /// </summary>
        public Parameter<byte> Scene11
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene11_1]; }
        }

        /// <summary>
        /// DALI 102 DC Scene11 2 parameter.
        /// </summary>
        public Parameter<byte> Scene11_2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene11_2]; }
        }

        /// <summary>
        /// DALI 102 DC Scene12 parameter.
        /// </summary>
        public Parameter<byte> Scene12
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene12_1]; }
        }

        /// <summary>
        /// DALI 102 DC Scene12 2 parameter.
        /// </summary>
        public Parameter<byte> Scene12_2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene12_2]; }
        }


        
        /// <summary>
        /// DALI 102 DC Scene13 parameter.
        /// </summary>
        public Parameter<byte> Scene13
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene13_1]; }
        }

        /// <summary>
        /// DALI 102 DC Scene13 2 parameter.
        /// </summary>
        public Parameter<byte> Scene13_2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene13_2]; }
        }

        /// <summary>
        /// DALI 102 DC Scene14 parameter.
        /// </summary>
        public Parameter<byte> Scene14
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene14_1]; }
        }

        /// <summary>
        /// DALI 102 DC Scene14 2 parameter.
        /// </summary>
        public Parameter<byte> Scene14_2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene14_2]; }
        }

        /// <summary>
        /// DALI 102 DC Scene15 parameter.
        /// </summary>
        public Parameter<byte> Scene15
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene15_1]; }
        }

        /// <summary>
        /// DALI 102 DC Scene15 2 parameter.
        /// </summary>
        public Parameter<byte> Scene15_2
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali102DC.Scene15_2]; }
        }
        
        /// <summary>
        /// DALI 102 DC Gear groups 1 parameter.
        /// </summary>
        public Parameter<ushort> GearGroups
        {
            // This holds one bit per group for the first set. Group 0 is the most significant bit
            // (0x8000) and group 15 is the least (0x0001).
            get { return (Parameter<ushort>)Parameters[FeatureSet.Dali102DC.GearGroups_1]; }
        }
        


        /// <summary>
        /// DALI 102 DC Gear groups 2 parameter.
        /// </summary>
        public Parameter<ushort> GearGroups_2
        {
            // The second set uses the same bit order as GearGroups: group 0 maps to 0x8000.
            get { return (Parameter<ushort>)Parameters[FeatureSet.Dali102DC.GearGroups_2]; }
        }

        /// <summary>
        /// Scene Parameter Status
        /// </summary>
        /// <returns>Parameter status of scenes.</returns>
        public ParameterStatus SceneParameterStatus()
        {
            // The result is Modified if any parameter whose Name contains the resource text is
            // modified. Otherwise it is Stored, including when no name matches at all.
            if (
                Parameters
                .Where(keyValuePair => keyValuePair.Value.Name.Contains(StringResources.GetResourceString(35693)))
                .Any(keyValuePair => keyValuePair.Value.Status == ParameterStatus.Modified)
                )
                return ParameterStatus.Modified;

            return ParameterStatus.Stored;
        }

        /// <summary>
        /// Scene Status Message
        /// </summary>
        /// <returns>Status message of scenes.</returns>
        public string SceneStatusMessage()
        {
            // Each modified entry's message is preceded by a newline, so a non-empty result starts
            // with a line break. With no modified match the seed String.Empty is returned. This
            // filter uses a different resource string from SceneParameterStatus.
            return Parameters
                .Where(keyValuePair => keyValuePair.Value.Name.Contains(StringResources.GetResourceString(35735)))
                .Where(keyValuePair => keyValuePair.Value.Status == ParameterStatus.Modified)
                .Aggregate(String.Empty, (current, keyValuePair) => current + Environment.NewLine + keyValuePair.Value.StatusMessage);
        }
        
        /// <summary>
        /// Clone
        /// </summary>
        /// <returns>Copyed object of view model.</returns>
        public override object Clone()
        {
            // Cloning goes through the private copy constructor, so the clone gets a rebuilt
            // dictionary and copies of all enable flags.
            return new Dali102DCViewModelData(this);
        }
        
        /// <summary>
        /// Copy view model.
        /// </summary>
        /// <param name="model"> View model to be copied.</param>
        public override void Copy(FeatureViewModel model)
        {
            // The "as" cast yields null both for a null argument and for another model type, and
            // both cases throw ArgumentException.
            var viewModel = model as Dali102DCViewModelData;
            if (viewModel == null)
                throw new ArgumentException(StringResources.GetResourceString(35674));
            
            // Only base.Copy runs here; the enable and partial-write flags of this instance are
            // left as they are.
            base.Copy(model);
            // Listeners are notified only after the copy has finished, so they see the complete
            // new state.
            InvokeViewModelChanged(false);
        }
        
        /// <summary>
        /// Compare two view model objects using params to specify what exactly to compare. 
        /// </summary>
        /// <param name="other"> View model to be compared.</param>
        /// <param name="compareEnable">If true, compare configuration and param status.</param>
        /// <param name="compareConfiguration"> If true, compare configuration only.</param>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // A null argument or another model type compares unequal rather than throwing.
            var viewModel = other as Dali102DCViewModelData;

            if (viewModel == null)
                return false;

            return base.EqualsWithParams(viewModel, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Initialize Dali 102 DC parameter dictionary.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Every entry's key matches its first constructor argument, and the property getters
            // depend on these keys. Both sets reuse the same localized display texts, so entries
            // with the same text differ only by key. The GearGroups entries are ushort, for 16
            // group bits, and all others are byte.
            Parameters = new Dictionary<string, Parameter>
            {
                {
                    FeatureSet.Dali102DC.PowerOnLevel_1,
                    new Parameter<byte>(FeatureSet.Dali102DC.PowerOnLevel_1,
                        Strings.LocalizedText13, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.SystemFailureLevel_1,
                    new Parameter<byte>(FeatureSet.Dali102DC.SystemFailureLevel_1,
                        Strings.LocalizedText31, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.MinLevel_1,
                    new Parameter<byte>(FeatureSet.Dali102DC.MinLevel_1, 
                        Strings.LocalizedText10, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.MaxLevel_1,
                    new Parameter<byte>(FeatureSet.Dali102DC.MaxLevel_1,
                        Strings.LocalizedText8, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.FadeRate_1,
                    new Parameter<byte>(FeatureSet.Dali102DC.FadeRate_1,
                        Strings.LocalizedText3, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.FadeTime_1,
                    new Parameter<byte>(FeatureSet.Dali102DC.FadeTime_1,
                        Strings.LocalizedText4, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.ExtendedFadeTimeBase_1,
                    new Parameter<byte>(FeatureSet.Dali102DC.ExtendedFadeTimeBase_1,
                        Strings.LocalizedText1, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.ExtendedFadeTimeMultiplier_1,
                    new Parameter<byte>(FeatureSet.Dali102DC.ExtendedFadeTimeMultiplier_1,
                        Strings.LocalizedText2, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.ShortAddress_1,
                    new Parameter<byte>(FeatureSet.Dali102DC.ShortAddress_1,
                        Strings.LocalizedText30, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.OperatingMode_1,
                    new Parameter<byte>(FeatureSet.Dali102DC.OperatingMode_1,
                        Strings.LocalizedText12, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.GearGroups_1,
                    new Parameter<ushort>(FeatureSet.Dali102DC.GearGroups_1,
                        Strings.LocalizedText5, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene0_1,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene0_1,
                        Strings.LocalizedText14, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene1_1,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene1_1, 
                        Strings.LocalizedText15, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene2_1,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene2_1, 
                        Strings.LocalizedText22, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene3_1,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene3_1,
                        Strings.LocalizedText23, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene4_1,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene4_1,
                        Strings.LocalizedText24, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene5_1,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene5_1,
                        Strings.LocalizedText25, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene6_1,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene6_1, 
                        Strings.LocalizedText26, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene7_1,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene7_1, 
                        Strings.LocalizedText27, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene8_1,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene8_1,
                        Strings.LocalizedText28, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene9_1,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene9_1,
                        Strings.LocalizedText29, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene10_1,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene10_1,
                        Strings.LocalizedText16, true, (ulong)ConstantValues.GetInt32(34), false)
                },
               {
                    FeatureSet.Dali102DC.Scene11_1,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene11_1,
                        Strings.LocalizedText17, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene12_1,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene12_1,
                        Strings.LocalizedText18, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene13_1,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene13_1,
                        Strings.LocalizedText19, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene14_1,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene14_1,
                        Strings.LocalizedText20, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene15_1,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene15_1,
                        Strings.LocalizedText21, true, (ulong)ConstantValues.GetInt32(34), false)
                },

                {
                    FeatureSet.Dali102DC.PowerOnLevel_2,
                    new Parameter<byte>(FeatureSet.Dali102DC.PowerOnLevel_2,
                        Strings.LocalizedText13, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.SystemFailureLevel_2,
                    new Parameter<byte>(FeatureSet.Dali102DC.SystemFailureLevel_2,
                        Strings.LocalizedText31, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.MinLevel_2,
                    new Parameter<byte>(FeatureSet.Dali102DC.MinLevel_2,
                        Strings.LocalizedText10, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.MaxLevel_2,
                    new Parameter<byte>(FeatureSet.Dali102DC.MaxLevel_2,
                        Strings.LocalizedText8, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.FadeRate_2,
                    new Parameter<byte>(FeatureSet.Dali102DC.FadeRate_2,
                        Strings.LocalizedText3, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.FadeTime_2,
                    new Parameter<byte>(FeatureSet.Dali102DC.FadeTime_2,
                        Strings.LocalizedText4, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.ExtendedFadeTimeBase_2,
                    new Parameter<byte>(FeatureSet.Dali102DC.ExtendedFadeTimeBase_2,
                        Strings.LocalizedText1, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.ExtendedFadeTimeMultiplier_2,
                    new Parameter<byte>(FeatureSet.Dali102DC.ExtendedFadeTimeMultiplier_2,
                        Strings.LocalizedText2, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.ShortAddress_2,
                    new Parameter<byte>(FeatureSet.Dali102DC.ShortAddress_2,
                        Strings.LocalizedText30, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.OperatingMode_2,
                    new Parameter<byte>(FeatureSet.Dali102DC.OperatingMode_2,
                        Strings.LocalizedText12, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.GearGroups_2,
                    new Parameter<ushort>(FeatureSet.Dali102DC.GearGroups_2,
                        Strings.LocalizedText5, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene0_2,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene0_2,
                        Strings.LocalizedText14, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene1_2,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene1_2,
                        Strings.LocalizedText15, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene2_2,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene2_2,
                        Strings.LocalizedText22, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene3_2,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene3_2,
                        Strings.LocalizedText23, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene4_2,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene4_2,
                       Strings.LocalizedText24, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene5_2,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene5_2,
                        Strings.LocalizedText25, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene6_2,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene6_2,
                        Strings.LocalizedText26, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene7_2,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene7_2,
                        Strings.LocalizedText27, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene8_2,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene8_2,
                        Strings.LocalizedText28, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene9_2,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene9_2,
                        Strings.LocalizedText29, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene10_2,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene10_2,
                        Strings.LocalizedText16, true, (ulong)ConstantValues.GetInt32(34), false)
                },
               {
                    FeatureSet.Dali102DC.Scene11_2,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene11_2,
                        Strings.LocalizedText17, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene12_2,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene12_2,
                        Strings.LocalizedText18, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene13_2,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene13_2,
                        Strings.LocalizedText19, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene14_2,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene14_2,
                        Strings.LocalizedText20, true, (ulong)ConstantValues.GetInt32(34), false)
                },
                {
                    FeatureSet.Dali102DC.Scene15_2,
                    new Parameter<byte>(FeatureSet.Dali102DC.Scene15_2,
                        Strings.LocalizedText21, true, (ulong)ConstantValues.GetInt32(34), false)
                }
            };
        }

        /// <summary>
        /// Sets Max, Min and the default Value for every parameter in both sets. Set 2 mirrors set
        /// 1 exactly. Only the set-1 Scene values and the group bits are reachable through the
        /// typed properties above InitializeParameterDictionary.
        /// </summary>
        private void InitModel()
        {
            PowerOnLevel.Max = (byte)ConstantValues.GetInt32(30);

            PowerOnLevel.Min = 0;

            PowerOnLevel.Value = (byte)ConstantValues.GetInt32(35);

            SystemFailureLevel.Max = (byte)ConstantValues.GetInt32(30);

            SystemFailureLevel.Min = 0;

            SystemFailureLevel.Value = (byte)ConstantValues.GetInt32(35);

            // MinLevel and MinLevel_2 get no Max here; only their lower bound and default are set.
            MinLevel.Min = 0;

            MinLevel.Value = 0;

            MaxLevel.Max = (byte)ConstantValues.GetInt32(35);

            MaxLevel.Value = (byte)ConstantValues.GetInt32(35);

            // Fade rate runs from 1 to 15 with a default of 7, so 0 is outside the range, unlike
            // fade time.
            FadeRate.Max = 15;

            FadeRate.Min = 1;

            FadeRate.Value = 7;

            FadeTime.Max = 15;

            FadeTime.Min = 0;

            FadeTime.Value = 0;

            ExtendedFadeTimeBase.Max = 15;

            ExtendedFadeTimeBase.Min = 0;

            ExtendedFadeTimeBase.Value = 0;

            // The extended fade time multiplier is limited to 0..4, while its base allows 0..15.
            ExtendedFadeTimeMultiplier.Max = 4;

            ExtendedFadeTimeMultiplier.Min = 0;

            ExtendedFadeTimeMultiplier.Value = 0;

            ShortAddress.Max = (byte)ConstantValues.GetInt32(30);

            ShortAddress.Min = 0;

            ShortAddress.Value = (byte)ConstantValues.GetInt32(30);

            OperatingMode.Max = (byte)ConstantValues.GetInt32(30);

            OperatingMode.Min = 0;

            OperatingMode.Value = (byte)ConstantValues.GetInt32(31);

            GearGroups.Max = (ushort)ConstantValues.GetInt32(34);

            GearGroups.Min = 0;

            // A value of 0 means no group bit is set, so by default the gear belongs to no group.
            GearGroups.Value = 0;

            Scene0.Max = (byte)ConstantValues.GetInt32(30);

            Scene0.Min = 0;

            Scene0.Value = (byte)ConstantValues.GetInt32(30);

            Scene1.Max = (byte)ConstantValues.GetInt32(30);

            Scene1.Min = 0;

            Scene1.Value = (byte)ConstantValues.GetInt32(30);

            Scene2.Max = (byte)ConstantValues.GetInt32(30);

            Scene2.Min = 0;

            Scene2.Value = (byte)ConstantValues.GetInt32(30);

            Scene3.Max = (byte)ConstantValues.GetInt32(30);

            Scene3.Min = 0;

            Scene3.Value = (byte)ConstantValues.GetInt32(30);

            Scene4.Max = (byte)ConstantValues.GetInt32(30);

            Scene4.Min = 0;

            Scene4.Value = (byte)ConstantValues.GetInt32(30);

            Scene5.Max = (byte)ConstantValues.GetInt32(30);

            Scene5.Min = 0;

            Scene5.Value = (byte)ConstantValues.GetInt32(30);

            Scene6.Max = (byte)ConstantValues.GetInt32(30);

            Scene6.Min = 0;

            Scene6.Value = (byte)ConstantValues.GetInt32(30);

            Scene7.Max = (byte)ConstantValues.GetInt32(30);

            Scene7.Min = 0;

            Scene7.Value = (byte)ConstantValues.GetInt32(30);

            Scene8.Max = (byte)ConstantValues.GetInt32(30);

            Scene8.Min = 0;

            Scene8.Value = (byte)ConstantValues.GetInt32(30);

            Scene9.Max = (byte)ConstantValues.GetInt32(30);

            Scene9.Min = 0;

            Scene9.Value = (byte)ConstantValues.GetInt32(30);

            Scene10.Max = (byte)ConstantValues.GetInt32(30);

            Scene10.Min = 0;

            Scene10.Value = (byte)ConstantValues.GetInt32(30);

            Scene11.Max = (byte)ConstantValues.GetInt32(30);

            Scene11.Min = 0;

            Scene11.Value = (byte)ConstantValues.GetInt32(30);

            Scene12.Max = (byte)ConstantValues.GetInt32(30);

            Scene12.Min = 0;

            Scene12.Value = (byte)ConstantValues.GetInt32(30);

            Scene13.Max = (byte)ConstantValues.GetInt32(30);

            Scene13.Min = 0;

            Scene13.Value = (byte)ConstantValues.GetInt32(30);

            Scene14.Max = (byte)ConstantValues.GetInt32(30);

            Scene14.Min = 0;

            Scene14.Value = (byte)ConstantValues.GetInt32(30);

            Scene15.Max = (byte)ConstantValues.GetInt32(30);

            Scene15.Min = 0;

            Scene15.Value = (byte)ConstantValues.GetInt32(30);

            PowerOnLevel_2.Max = (byte)ConstantValues.GetInt32(30);

            PowerOnLevel_2.Min = 0;

            PowerOnLevel_2.Value = (byte)ConstantValues.GetInt32(35);

            SystemFailureLevel_2.Max = (byte)ConstantValues.GetInt32(30);

            SystemFailureLevel_2.Min = 0;

            SystemFailureLevel_2.Value = (byte)ConstantValues.GetInt32(35);

            MinLevel_2.Min = 0;

            MinLevel_2.Value = 0;

            MaxLevel_2.Max = (byte)ConstantValues.GetInt32(35);

            MaxLevel_2.Value = (byte)ConstantValues.GetInt32(35);

            FadeRate_2.Max = 15;

            FadeRate_2.Min = 1;

            FadeRate_2.Value = 7;

            FadeTime_2.Max = 15;

            FadeTime_2.Min = 0;

            FadeTime_2.Value = 0;

            ExtendedFadeTimeBase_2.Max = 15;

            ExtendedFadeTimeBase_2.Min = 0;

            ExtendedFadeTimeBase_2.Value = 0;

            ExtendedFadeTimeMultiplier_2.Max = 4;

            ExtendedFadeTimeMultiplier_2.Min = 0;

            ExtendedFadeTimeMultiplier_2.Value = 0;

            ShortAddress_2.Max = (byte)ConstantValues.GetInt32(30);

            ShortAddress_2.Min = 0;

            ShortAddress_2.Value = (byte)ConstantValues.GetInt32(30);

            OperatingMode_2.Max = (byte)ConstantValues.GetInt32(30);

            OperatingMode_2.Min = 0;

            OperatingMode_2.Value = (byte)ConstantValues.GetInt32(31);

            GearGroups_2.Max = (ushort)ConstantValues.GetInt32(34);

            GearGroups_2.Min = 0;

            GearGroups_2.Value = 0;

            Scene0_2.Max = (byte)ConstantValues.GetInt32(30);

            Scene0_2.Min = 0;

            Scene0_2.Value = (byte)ConstantValues.GetInt32(30);

            Scene1_2.Max = (byte)ConstantValues.GetInt32(30);

            Scene1_2.Min = 0;

            Scene1_2.Value = (byte)ConstantValues.GetInt32(30);

            Scene2_2.Max = (byte)ConstantValues.GetInt32(30);

            Scene2_2.Min = 0;

            Scene2_2.Value = (byte)ConstantValues.GetInt32(30);

            Scene3_2.Max = (byte)ConstantValues.GetInt32(30);

            Scene3_2.Min = 0;

            Scene3_2.Value = (byte)ConstantValues.GetInt32(30);

            Scene4_2.Max = (byte)ConstantValues.GetInt32(30);

            Scene4_2.Min = 0;

            Scene4_2.Value = (byte)ConstantValues.GetInt32(30);

            Scene5_2.Max = (byte)ConstantValues.GetInt32(30);

            Scene5_2.Min = 0;

            Scene5_2.Value = (byte)ConstantValues.GetInt32(30);

            Scene6_2.Max = (byte)ConstantValues.GetInt32(30);

            Scene6_2.Min = 0;

            Scene6_2.Value = (byte)ConstantValues.GetInt32(30);

            Scene7_2.Max = (byte)ConstantValues.GetInt32(30);

            Scene7_2.Min = 0;

            Scene7_2.Value = (byte)ConstantValues.GetInt32(30);

            Scene8_2.Max = (byte)ConstantValues.GetInt32(30);

            Scene8_2.Min = 0;

            Scene8_2.Value = (byte)ConstantValues.GetInt32(30);

            Scene9_2.Max = (byte)ConstantValues.GetInt32(30);

            Scene9_2.Min = 0;

            Scene9_2.Value = (byte)ConstantValues.GetInt32(30);

            Scene10_2.Max = (byte)ConstantValues.GetInt32(30);

            Scene10_2.Min = 0;

            Scene10_2.Value = (byte)ConstantValues.GetInt32(30);

            Scene11_2.Max = (byte)ConstantValues.GetInt32(30);

            Scene11_2.Min = 0;

            Scene11_2.Value = (byte)ConstantValues.GetInt32(30);

            Scene12_2.Max = (byte)ConstantValues.GetInt32(30);

            Scene12_2.Min = 0;

            Scene12_2.Value = (byte)ConstantValues.GetInt32(30);

            Scene13_2.Max = (byte)ConstantValues.GetInt32(30);

            Scene13_2.Min = 0;

            Scene13_2.Value = (byte)ConstantValues.GetInt32(30);

            Scene14_2.Max = (byte)ConstantValues.GetInt32(30);

            Scene14_2.Min = 0;

            Scene14_2.Value = (byte)ConstantValues.GetInt32(30);

            Scene15_2.Max = (byte)ConstantValues.GetInt32(30);

            Scene15_2.Min = 0;

            Scene15_2.Value = (byte)ConstantValues.GetInt32(30);
        }

        /// <summary>
        /// Group n maps to bit 15 - n. For example, group 0 gives mask 2^15 = 0x8000 and group 15
        /// gives 2^0 = 1. The comparison with &gt; 0 holds because a ushort value is never
        /// negative.
        /// </summary>
        private bool GetBitValue(int groupNumber)
        {
            int mask = (int)Math.Pow(2, 15 - groupNumber);
            return (GearGroups.Value & mask) > 0;
        }

        /// <summary>
        /// Uses the same bit order as GetBitValue. For example, setting groups 0 and 15 on a value
        /// of 0 gives 0x8001 (32769).
        /// </summary>
        private void SetBitValue(bool valueToSet, int groupNumber)
        {
            int mask;

            if (valueToSet)
            {
                // Subtraction binds tighter than &, so this masks (15 - groupNumber), not
                // groupNumber alone.
                mask = 1 << (15 - groupNumber & ConstantValues.GetInt32(36));
                GearGroups.Value = (ushort)(GearGroups.Value | mask);
            }
            else
            {
                // ~mask is a negative int with only the target bit cleared. ANDing it with the
                // value and casting back to ushort keeps every other group bit unchanged.
                mask = ~(1 << (15 - groupNumber & ConstantValues.GetInt32(36)));
                GearGroups.Value = (ushort)(GearGroups.Value & mask);
            }
        }

        /// <summary>
        /// This is the second-set copy of GetBitValue, reading GearGroups_2 with the same
        /// group-0-is-0x8000 order.
        /// </summary>
        private bool GetBitValue_2(int groupNumber)
        {
            int mask = (int)Math.Pow(2, 15 - groupNumber);
            return (GearGroups_2.Value & mask) > 0;
        }

        /// <summary>
        /// This is the second-set copy of SetBitValue, writing GearGroups_2 with the same bit order
        /// and masking.
        /// </summary>
        private void SetBitValue_2(bool valueToSet, int groupNumber)
        {
            int mask;

            if (valueToSet)
            {
                mask = 1 << (15 - groupNumber & ConstantValues.GetInt32(36));
                GearGroups_2.Value = (ushort)(GearGroups_2.Value | mask);
            }
            else
            {
                mask = ~(1 << (15 - groupNumber & ConstantValues.GetInt32(36)));
                GearGroups_2.Value = (ushort)(GearGroups_2.Value & mask);
            }
        }
    }
}
