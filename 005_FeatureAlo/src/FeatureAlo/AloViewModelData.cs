/*
 * Holds the ALO feature state as one percentage parameter, stored under the "AloValue" key in the
 * inherited Parameters dictionary, together with plain AOC and PWM fields. The public constructor
 * builds that dictionary, seeds the bounds and default from UniversalFeatures.Alo, fixes the PWM
 * period, derives the PWM width and attaches the correct and validate delegates. Clone goes
 * through the private copy constructor, while Copy overwrites an existing instance and then raises
 * a change notification. Both assign the AocValues and PwmWidthValues lists by reference, so
 * copied models share those list objects.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System.Collections.Generic;
using Utility;

namespace FeatureAlo
{
    /// <summary>
    /// ViewModel for feature ALO
    /// </summary>
    public class AloViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Only the public constructor uses this period; clones and Copy take the source model's
        /// period instead.
        /// </summary>
        private const int FIXED_PWM_PERIOD = 4000;

        #region Private Definitions

        /// <summary>
        /// The same key names the parameter when it is created and is used to look it up, so the
        /// two always match.
        /// </summary>
        private static class ParameterKeys
        {
            public static string AloParameterKey { get { return "AloValue"; } }
        }
        #endregion

        #region Public members (from ViewModel)

        public List<int> AocValues { get; set; } = new List<int>();
        public List<int> PwmWidthValues { get; set; } = new List<int>();
      

        public AloViewModelData(string featureId,
                                string readableName,
                                int featureVersion = 1,
                                int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Parameters must contain the ALO key before the next lines cast and index that entry.
            InitializeParameterDictionary();

            _enabled = true;
            ((Parameter<int>)Parameters[ParameterKeys.AloParameterKey]).Min = UniversalFeatures.Alo.AloReferenceCurrentModeMin;
            ((Parameter<int>)Parameters[ParameterKeys.AloParameterKey]).Max = UniversalFeatures.Alo.AloReferenceCurrentModeMax;
            ((Parameter<int>)Parameters[ParameterKeys.AloParameterKey]).Value = UniversalFeatures.Alo.AloReferenceCurrentModeDefault;
            // The period and the default ALO value are both set before this instance is passed to
            // the width calculation, so whatever it reads is already in place.
            PwmPeriod = FIXED_PWM_PERIOD;
            PwmWidth = AloUtility.CalculatePwmWidthValue(this);
            CorrectModelDelegate = new FeatureGenerics.Validator.ViewModelValidator.CorrectModel(AloPwmValidation.RecalculatePwmWidth);
            ValidateModelDelegate = new FeatureGenerics.Validator.ViewModelValidator.ValidateModel(AloPwmValidation.ValidateModel);
        }

        /// <summary>
        /// The clone builds its own Parameters dictionary before base.Copy runs, so it does not
        /// start from the source's dictionary object.
        /// </summary>
        private AloViewModelData(AloViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();

            ValidateModelDelegate = new FeatureGenerics.Validator.ViewModelValidator.ValidateModel(AloPwmValidation.ValidateModel);
            PwmPeriod = model.PwmPeriod;
            NumberOfPoints = model.NumberOfPoints;
            AocValue = model.AocValue;
            base.Copy(model);
            PwmWidth = model.PwmWidth;
            // The lists are shared with the source rather than duplicated, so adding to or
            // clearing one model's lists changes the other's.
            AocValues = model.AocValues;
            AocEnabled = model.AocEnabled;
            PwmWidthValues = model.PwmWidthValues;
            PwmEnabled = model.PwmEnabled;
            CorrectModelDelegate = new FeatureGenerics.Validator.ViewModelValidator.CorrectModel(AloPwmValidation.RecalculatePwmWidth);
            IsAloWrite = model.IsAloWrite;
        }

        /// <summary>
        /// The entry is looked up in the current dictionary on each access, so after
        /// InitializeParameterDictionary runs again this returns the new parameter.
        /// </summary>
        public Parameter<int> AloValue
        {
            get
            {
                return (Parameter<int>)Parameters[ParameterKeys.AloParameterKey];
            }
        }

        public bool IsAloWrite { get; set; }


        public int AocValue { get; set; }

        public int NumberOfPoints { get; set; }

        public int PwmWidth { get; set; }

        public int PwmPeriod { get; set; }

        public bool PwmEnabled { get; set; }

        public bool AocEnabled { get; set; }

        /// <summary>
        /// Clone gives the copy its own parameter dictionary but shares the point lists with the
        /// source.
        /// </summary>
        public override object Clone()
        {
            return new AloViewModelData(this);
        }

        /// <summary>
        /// Compares this instance to the viewmodel from the device.
        /// The device can be configured in different ways (ex. different sensors).
        /// If this is the case, the functions below will fail as parameters will
        /// be of different dimensions.
        /// </summary>
        /// <param name="other">ViewModel from device</param>
        /// <param name="compareEnable">Compare enable</param>
        /// <param name="compareConfiguration">Compare configuration</param>
        /// <returns>True if indentical</returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var otherAloModel = other as AloViewModelData;

            // A model that is not an ALO model counts as equal. Only ALO models are compared
            // through EqualsWithParams with the two flags.
            return other is AloViewModelData == true ? EqualsWithParams(other, compareEnable, compareConfiguration) : true;

        }
        /// <summary>
        ///  Copy the values of the model. 
        /// </summary>
        /// <param name="model"></param>
        public override void Copy(FeatureViewModel model)
        {
            // A model of another type fails this cast, and a null model passes it but fails on the
            // next line's field access.
            AloViewModelData aloModel = (AloViewModelData)model;
            PwmPeriod = aloModel.PwmPeriod;
            NumberOfPoints = aloModel.NumberOfPoints;
            base.Copy(aloModel);
            AocValue = aloModel.AocValue;
            AocValues = aloModel.AocValues;
            IsAloWrite = aloModel.IsAloWrite;
            PwmWidth = aloModel.PwmWidth;
            AocEnabled = aloModel.AocEnabled;
            PwmWidthValues = aloModel.PwmWidthValues;
            PwmEnabled = aloModel.PwmEnabled;
            // The change notification is raised only after every field has been copied, so
            // listeners see the complete new state.
            InvokeViewModelChanged(true);
        }


        public sealed override void InitializeParameterDictionary()
        {
            Dictionary<string, Parameter> tempParameters = new Dictionary<string, Parameter>();
            tempParameters.Add(ParameterKeys.AloParameterKey, new Parameter<int>(ParameterKeys.AloParameterKey, Strings.ParameterLabel, false, (ulong)0, true) { Unit = FeatureGenericStrings.ViewModel_Percentage });

            // Replacing the whole dictionary discards the previous parameter, including the bounds
            // and default set by the constructor.
            Parameters = tempParameters;
        }

        protected override void ParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
        {
            // When FireEvents is false, parameter changes stop here and the base handling is not
            // run.
            if (FireEvents == true)
            {
                base.ParameterChanged(sender, eventArgs);
            }
        }
 
        #endregion
    }
}
