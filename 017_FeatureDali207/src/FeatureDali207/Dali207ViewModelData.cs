/*
 * Holds the two byte parameters of the DALI 207 feature in the inherited Parameters dictionary.
 * The public constructor builds the dictionary, sets the ranges and start values, and hooks up the
 * validator delegates. Clone goes through a private constructor that rebuilds the dictionary and
 * then copies the source model into it. Copy and EqualsViewModelFromDevice accept only other
 * Dali207ViewModelData instances. Copy throws for any other type, and the comparison returns
 * false.
 */
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using Utility;

namespace FeatureDali207
{
    public class Dali207ViewModelData : FeatureViewModel
    {
        #region Properties
        /// <summary>
        /// The cast throws if the dictionary has not been built or holds another parameter type
        /// under this key.
        /// </summary>
        public Parameter<byte> FastFadeTime => (Parameter<byte>)Parameters[FeatureSet.Dali207.FastFadeTime];
        public Parameter<byte> DimmingCurve => (Parameter<byte>)Parameters[FeatureSet.Dali207.DimmingCurve];
        #endregion

        #region Constructor
        public Dali207ViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = false;

            // The dictionary must exist before UpdateConstraints indexes into it.
            InitializeParameterDictionary();

            UpdateConstraints();

            ValidateModelDelegate = Dali207ModelValidator.ValidateModel;

            CorrectModelDelegate = Dali207ModelValidator.CorrectModel;
        }

        /// <summary>
        /// Used only by Clone. It skips UpdateConstraints and HasEnabled, so those values come from
        /// base.Copy or the base constructor.
        /// </summary>
        private Dali207ViewModelData(Dali207ViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            ValidateModelDelegate = Dali207ModelValidator.ValidateModel;
            
            CorrectModelDelegate = Dali207ModelValidator.CorrectModel;

            InitializeParameterDictionary();

            base.Copy(model);
        }
        #endregion

        #region Clone
        public override object Clone()
        {
            return new Dali207ViewModelData(this);
        }
        #endregion

        #region Copy
        public override void Copy(FeatureViewModel model)
        {
            if (!(model is Dali207ViewModelData Dali207Model))
            {
                throw new ArgumentException("The model has to be a Dali207ViewModel");
            }

            base.Copy(model);

            InvokeViewModelChanged(false);
        }
        #endregion
        
        #region CompareFeatureSpecificParameters
        /// <summary>
        /// The enable and configuration flags are passed on unchanged to the base parameter
        /// comparison.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (!(other is Dali207ViewModelData PiModel))
            {
                return false;
            }

            return base.EqualsWithParams(PiModel, compareEnable, compareConfiguration);
        }
        #endregion

        #region InitializeParameterDictionary
        /// <summary>
        /// Being sealed, this method cannot be overridden by Dali207ViewModel, so the constructors'
        /// virtual call always runs this version.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>()
            {
                {
                    FeatureSet.Dali207.FastFadeTime, new Parameter<byte>(
                        FeatureSet.Dali207.FastFadeTime,
                        Strings.FastFadeTimeName, true, 30, false)
                },
                {
                    FeatureSet.Dali207.DimmingCurve, new Parameter<byte>(
                        FeatureSet.Dali207.DimmingCurve,
                        Strings.DimmingCurveName, true, 30, false)
                }
            };
        }
        
        /// <summary>
        /// FastFadeTime gets the range 0 to 11 and DimmingCurve gets 0 to 1, and both start at 0.
        /// The 11 here matches the validator's upper limit.
        /// </summary>
        private void UpdateConstraints()
        {
            ((Parameter<byte>)Parameters[FeatureSet.Dali207.FastFadeTime]).Max = 11;
            ((Parameter<byte>)Parameters[FeatureSet.Dali207.FastFadeTime]).Min = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali207.FastFadeTime]).Value = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali207.DimmingCurve]).Max = 1;
            ((Parameter<byte>)Parameters[FeatureSet.Dali207.DimmingCurve]).Min = 0;
            ((Parameter<byte>)Parameters[FeatureSet.Dali207.DimmingCurve]).Value = 0;
        }
        #endregion
    }
}
