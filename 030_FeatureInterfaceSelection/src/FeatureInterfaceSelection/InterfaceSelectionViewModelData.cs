/*
 * Holds a feature's settings for two integer parameters, the interface choice and the dimming
 * curve, plus three device capability flags. The public constructor builds the parameter
 * dictionary, sets ranges and defaults, and attaches the validator delegates. Clone goes through a
 * private copy constructor that rebuilds the dictionary and then copies the flags and the base
 * state. EqualsViewModelFromDevice compares the enable state, version and configuration, while
 * ExtendedEquals compares only the capability flags.
 */
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;

namespace FeatureInterfaceSelection
{
    public class InterfaceSelectionViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Dictionary keys for Parameters; nameof makes each key equal to the matching property
        /// name.
        /// </summary>
        public static class InterfaceSelectionParameters
        {
            public static String SelectedInterface => nameof(SelectedInterface);
            public static String SelectedDimmingCurve => nameof(SelectedDimmingCurve);
        }

        public InterfaceSelectionViewModelData(String featureId, String readableName, int featureVersion = 1, int? featureIdExtension = null)
           : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // EqualsViewModelFromDevice compares HasEnabled on both sides and compares
            // FeatureEnabled only while they still match.
            HasEnabled = false;
            // CorrectViewModel indexes into Parameters, so the dictionary has to exist before it
            // runs.
            InitializeParameterDictionary();
            CorrectViewModel();
            CorrectModelDelegate = new ViewModelValidator.CorrectModel(InterfaceSelectionValidator.Validate);
            ValidateModelDelegate = new ViewModelValidator.ValidateModel(InterfaceSelectionValidator.ValidateModel);
        }

        /// <summary>
        /// Used by Clone. Unlike the public constructor, it neither calls CorrectViewModel nor sets
        /// HasEnabled itself; the flags are copied here and the rest of the state comes from
        /// base.Copy.
        /// </summary>
        private InterfaceSelectionViewModelData(InterfaceSelectionViewModelData model)
           : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            HasAmpDim = model.HasAmpDim;
            Has1To10V = model.Has1To10V;
            HasLineSwitch = model.HasLineSwitch;
            // Calls base.Copy rather than the override, so no ViewModelChanged notification is
            // raised while cloning.
            base.Copy(model);
            CorrectModelDelegate = new ViewModelValidator.CorrectModel(InterfaceSelectionValidator.Validate);
            ValidateModelDelegate = new ViewModelValidator.ValidateModel(InterfaceSelectionValidator.ValidateModel);
        }

        public Parameter<int> SelectedInterface
        {
            // Returns the stored dictionary entry itself, so setting Value through this property
            // changes the stored parameter.
            get { return (Parameter<int>)Parameters[InterfaceSelectionParameters.SelectedInterface]; }
        }

        public Parameter<int> SelectedDimmingCurve
        {
            get { return (Parameter<int>)Parameters[InterfaceSelectionParameters.SelectedDimmingCurve]; }
        }

        public bool HasAmpDim { get; set; } = false;
        public bool Has1To10V { get; set; } = false;
        public bool HasLineSwitch { get; set; } = false;

        public override Object Clone()
        {
            return new InterfaceSelectionViewModelData(this);
        }

        /// <summary>
        /// Returns false for any other view model type and otherwise ANDs together the checks that
        /// are enabled.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (other is not InterfaceSelectionViewModelData model)
            {
                return false;
            }
            bool allEqual = base.HasEnabled == model.HasEnabled;

            // FeatureEnabled is checked only when requested and when HasEnabled already matched.
            if (compareEnable && allEqual)
            {
                allEqual &= FeatureEnabled == model.FeatureEnabled;
            }

            // Version is compared whatever the flags say.
            allEqual &= FeatureVersion == model.FeatureVersion;

            if (compareConfiguration)
            {
                allEqual &= SelectedInterface.Equals(model.SelectedInterface);
                // The dimming curve counts only when this instance's interface is 0. For example,
                // two models that both have interface 3 but curves 0 and 1 compare as equal.
                if (SelectedInterface.Value == 0)
                {
                        allEqual &= SelectedDimmingCurve.Equals(model.SelectedDimmingCurve);
                }
            }
            return allEqual;
        }

        /// <summary>
        /// Rejects other view model types with ArgumentException, copies the three flags, delegates
        /// the remaining state to base.Copy, then raises the change notification with false.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            if (model is not InterfaceSelectionViewModelData interfaceSelectParams)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.ReadableName));
            }
            HasAmpDim = interfaceSelectParams.HasAmpDim;
            Has1To10V = interfaceSelectParams.Has1To10V;
            HasLineSwitch = interfaceSelectParams.HasLineSwitch;
            base.Copy((FeatureViewModel)interfaceSelectParams);
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Compares only the three capability flags; parameter values are left to the other
        /// comparisons.
        /// </summary>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            if (other is not InterfaceSelectionViewModelData model)
            {
                return false;
            }
            if (HasAmpDim != model.HasAmpDim)
            {
                return false;
            }

            if (HasLineSwitch != model.HasLineSwitch)
            {
                return false;
            }

            return Has1To10V == model.Has1To10V;
        }

        /// <summary>
        /// Assigns a new dictionary, so Parameter objects fetched before a call are no longer the
        /// stored ones.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            this.Parameters = new Dictionary<String, Parameter>
            {
                {
                    InterfaceSelectionParameters.SelectedDimmingCurve,
                    new Parameter<int> (InterfaceSelectionParameters.SelectedDimmingCurve, Strings.DimmingCurveLabel, true, 10, false)
                },
                {
                    InterfaceSelectionParameters.SelectedInterface,
                    new Parameter<int> (InterfaceSelectionParameters.SelectedInterface, Strings.InterfaceLabel, true, 10, false)
                }
            };
        }

        /// <summary>
        /// Called only from the public constructor. It limits SelectedInterface to 0 through 11 and
        /// SelectedDimmingCurve to 0 through 1, sets both values to 0, and clears every capability
        /// flag.
        /// </summary>
        private void CorrectViewModel()
        {
            ((Parameter<int>)Parameters[InterfaceSelectionParameters.SelectedInterface]).Min = 0;
            ((Parameter<int>)Parameters[InterfaceSelectionParameters.SelectedInterface]).Max = 11;
            ((Parameter<int>)Parameters[InterfaceSelectionParameters.SelectedInterface]).Value = 0;
            ((Parameter<int>)Parameters[InterfaceSelectionParameters.SelectedDimmingCurve]).Min = 0;
            ((Parameter<int>)Parameters[InterfaceSelectionParameters.SelectedDimmingCurve]).Max = 1;
            ((Parameter<int>)Parameters[InterfaceSelectionParameters.SelectedDimmingCurve]).Value = 0;
            Has1To10V = false;
            HasAmpDim = false;
            HasLineSwitch = false;
        }
    }
}
