/*
 * Holds the dipswitch feature's data. A static class supplies parameter key strings, and the model
 * class keeps one parameter, a "Settings" container of DipswitchScene, in the inherited Parameters
 * dictionary, plus plain int properties. The public constructor builds that dictionary, marks the
 * model enabled and hooks DipswitchScheduleHelper in as correction and validation delegates. Clone
 * runs a private copy constructor that does the same setup and then copies the source's values.
 * The equality overrides compare the enable flags, the version, the parameters and
 * NrOfProgDipswitchSettings.
 */
using System;
using System.Collections.Generic;
using Utility.Extensions;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Validator;

namespace FeatureDipswitch
{
    /// <summary>
    /// Each property returns a string identical to its own name, used as a key into the Parameters
    /// dictionary.
    /// </summary>
    public static class DipswitchParameters
    {
        public static string Settings
        {
            get { return "Settings"; }
        }
        public static string Current_Dipswitch_Setting_0
        {
            get { return "Current_Dipswitch_Setting_0"; }
        }
        public static string Current_Dipswitch_Setting_1
        {
            get { return "Current_Dipswitch_Setting_1"; }
        }
        public static string Current_Dipswitch_Setting_2
        {
            get { return "Current_Dipswitch_Setting_2"; }
        }
        public static string Current_Dipswitch_Setting_3
        {
            get { return "Current_Dipswitch_Setting_3"; }
        }
        public static string Current_Dipswitch_Setting_4
        {
            get { return "Current_Dipswitch_Setting_4"; }
        }
        public static string Current_Dipswitch_Setting_5
        {
            get { return "Current_Dipswitch_Setting_5"; }
        }
        public static string Current_Dipswitch_Setting_6
        {
            get { return "Current_Dipswitch_Setting_6"; }
        }
        public static string Current_Dipswitch_Setting_7
        {
            get { return "Current_Dipswitch_Setting_7"; }
        }
    }
    /// <summary>
    /// This class defines all the properties for the ViewModel
    /// GENERATED CODE SHOULD NOT CHANGED
    /// </summary>
    public class DipswitchViewModelData:FeatureViewModel
    {
        #region Constructor
        public DipswitchViewModelData(string featureId, string readableName, int featureVersion = 1,
            int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The dictionary must exist before Schedule is read, since that getter indexes it by
            // the "Settings" key.
            InitializeParameterDictionary();
            //FeatureEnabled should NEVER be set. Only HasEnabled
            _enabled = true;
            // Both constructors assign this same pair of helper methods, so clones correct and
            // validate their schedules just as originals do.
            CorrectModelDelegate = DipswitchScheduleHelper.ResetInvalidSettings;
            ValidateModelDelegate = DipswitchScheduleHelper.ReValidateSchedule;
        }

        /// <summary>
        /// Used only by Clone. It builds a fresh dictionary before copying, so the clone does not
        /// share its dictionary instance with the source.
        /// </summary>
        private DipswitchViewModelData(DipswitchViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            ValidateModelDelegate = DipswitchScheduleHelper.ReValidateSchedule;

            CorrectModelDelegate = DipswitchScheduleHelper.ResetInvalidSettings;
            InitializeParameterDictionary();
            // This is a non-virtual call to FeatureViewModel.Copy, so cloning skips this class's
            // Copy override and raises no change notification.
            base.Copy(model);
        }

        #endregion

        #region Parameters

        /// <summary>
        /// These integers live outside the Parameters dictionary. Of them, only
        /// NrOfProgDipswitchSettings is checked by ExtendedEquals.
        /// </summary>
        public int NrOfProgDipswitchSettings { get; set; }
        public int AocMinCurrent { get; set; }
        public int AocMaxCurrent { get; set; }
        public int DefaultCurrentSetting0 { get; set; }
        public int DefaultCurrentSetting1 { get; set; }
        public int DefaultCurrentSetting2 { get; set; }
        public int DefaultCurrentSetting3 { get; set; }
        public int DefaultCurrentSetting4 { get; set; }
        public int DefaultCurrentSetting5 { get; set; }
        public int DefaultCurrentSetting6 { get; set; }
        public int DefaultCurrentSetting7 { get; set; }

        #endregion

        #region FeatureParametersConstants

        public ContainerParameter<DipswitchScene> Schedule
        {
            // The cast relies on the entry being the ContainerParameter<DipswitchScene> that
            // InitializeParameterDictionary creates.
            get { return (ContainerParameter<DipswitchScene>) Parameters[DipswitchParameters.Settings]; }
        }

        #endregion

        #region Base implementations

        /// <summary>
        /// Clone
        /// </summary>
        public override object Clone()
        {
            return new DipswitchViewModelData(this);
        }

        /// <summary>
        /// EqualsViewModelFromDevice
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // Null or a model of another type is treated as not equal.
            var otherData = other as DipswitchViewModelData;
            if (otherData == null)
                return false;

            var isEqual = HasEnabled == otherData.HasEnabled
                          && FeatureVersion == otherData.FeatureVersion;

            // FeatureEnabled only counts when compareEnable is true; HasEnabled and
            // FeatureVersion always count.
            if (compareEnable)
                isEqual &= FeatureEnabled == otherData.FeatureEnabled;

            // Short-circuiting means EqualsWithParams runs only when the header fields match. For
            // example, if both models are version 1 with HasEnabled true and FeatureEnabled
            // differs, the parameters are still compared when compareEnable is false.
            return isEqual && EqualsWithParams(otherData, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Copy
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            var castModel = model as DipswitchViewModelData;
            if (castModel == null)
                throw new ArgumentException("Copy failed in class DipswitchViewModelData: model argument is not of type DipswitchViewModelData");

            base.Copy(castModel);

            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Extended equals
        /// </summary>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            var castData = other as DipswitchViewModelData;

            if (castData == null)
                return false;

            // AocMinCurrent, AocMaxCurrent and the DefaultCurrentSetting properties play no part
            // in this comparison.
            return NrOfProgDipswitchSettings == castData.NrOfProgDipswitchSettings
                ;
        }

        /// <summary>
        /// InitializeParameterDictionary
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Replaces any existing dictionary with one holding only the "Settings" container. The
            // method is sealed, so calls from the constructors always run this version.
            Parameters = new Dictionary<string, Parameter>
            {
                {DipswitchParameters.Settings, new ContainerParameter<DipswitchScene>(DipswitchParameters.Settings, "")}
            };
        }
        #endregion
    }
}
