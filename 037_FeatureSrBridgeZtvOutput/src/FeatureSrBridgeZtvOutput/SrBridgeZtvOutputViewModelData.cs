/*
 * Holds the view-model data for a ZTV output feature: a byte curve selection and a list of
 * user-specified curves, both kept in the inherited Parameters dictionary under fixed keys.
 * Constructors build that dictionary first, then fill it from defaults or from another model, and
 * attach validation and correction delegates from SrBridgeZtvValidator. Device comparison is full
 * unless the selection holds USER_SPECIFIED_CURVE, in which case the contents of the curve list
 * are left out.
 */
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureSrBridgeZtvOutput
{
    using static Utility.FeatureSet;

    public class SrBridgeZtvOutputViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Selection value meaning the curve comes from the user-specified list;
        /// EqualsViewModelFromDevice checks it against this object's selection only.
        /// </summary>
        private const byte USER_SPECIFIED_CURVE = 0xFF;

        /// <summary>
        /// Exposed through MaxNumberOfUserSpecifiedCurves; nothing in this class limits the list
        /// length with it.
        /// </summary>
        private const int MAX_NR_OF_USER_SPECIFIED_CURVES = 19;

        #region Constructor

        public SrBridgeZtvOutputViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) :
                base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Must come before SetDefaultValues, which indexes Parameters and reads
            // UserSpecifiedCurves from it.
            InitializeParameterDictionary();

            SetDefaultValues();

            ValidateModelDelegate = SrBridgeZtvValidator.ValidateViewModel;
            CorrectModelDelegate = SrBridgeZtvValidator.Validate;
        }

        /// <summary>
        /// SetDefaultValues is not called here, so no default curves are added before base.Copy
        /// fills the new dictionary from the model.
        /// </summary>
        public SrBridgeZtvOutputViewModelData(SrBridgeZtvOutputViewModelData model) :
                   base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            ValidateModelDelegate = SrBridgeZtvValidator.ValidateViewModel;

            CorrectModelDelegate = SrBridgeZtvValidator.Validate;

            InitializeParameterDictionary();

            base.Copy(model);
        }

        #endregion

        #region Parameters

        public Parameter<byte> ZtvCurveSelection
        {
            get
            {
                // Throws if the entry is missing or has another Parameter type, so keys and types
                // must match InitializeParameterDictionary.
                return (Parameter<byte>)Parameters[SrBridgeZtvOutput.ZtvCurveSelection];
            }
        }

        public int MaxNumberOfUserSpecifiedCurves { get { return MAX_NR_OF_USER_SPECIFIED_CURVES; } }

        public ContainerParameter<UserSpecifiedCurve> UserSpecifiedCurves
        {
            get
            {
                return (ContainerParameter<UserSpecifiedCurve>)Parameters[SrBridgeZtvOutput.UserSpecifiedCurves];
            }
        }

        #endregion

        #region Public Methods

        public override object Clone()
        {
            return new SrBridgeZtvOutputViewModelData(this);
        }

        public override void Copy(FeatureViewModel model)
        {
            SrBridgeZtvOutputViewModelData modelData = model as SrBridgeZtvOutputViewModelData;

            // Any other model type is rejected before base.Copy changes anything.
            if (modelData == null)
                throw new ArgumentException("viewModel");

            base.Copy(model);

            InvokeViewModelChanged(false);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            SrBridgeZtvOutputViewModelData otherViewModel = other as SrBridgeZtvOutputViewModelData;

            if (otherViewModel == null)
                throw new ArgumentException("other");

            var equal = true;

            // Example: both selections 0xFF with different curve lists compare equal; a selection
            // of 3 uses the full EqualsWithParams comparison.
            switch (ZtvCurveSelection.Value)
            {
                case USER_SPECIFIED_CURVE: // considered that everything is equal no matter the values of the user specified curves
                    break;
                default:
                    return base.EqualsWithParams(otherViewModel, compareEnable, compareConfiguration);
            }

            equal &= HasEnabled == otherViewModel.HasEnabled;
            equal &= FeatureVersion == otherViewModel.FeatureVersion;

            if (compareEnable)
            {
                if (FeatureEnabled != otherViewModel.FeatureEnabled)
                    equal &= false;
            }

            if (compareConfiguration)
            {
                // Compares every parameter except the curve list, so the selection value itself is
                // still compared.
                equal &= ParametersAreEqualExcept(new List<string>() { SrBridgeZtvOutput.UserSpecifiedCurves }, otherViewModel);
            }

            return equal;
        }

        public sealed override void InitializeParameterDictionary()
        {
            // Replaces the whole dictionary, dropping earlier values. It is sealed because the
            // constructors call it.
            Parameters = new Dictionary<string, Parameter>()
            {
                { 
                    SrBridgeZtvOutput.ZtvCurveSelection, 
                    new Parameter<byte>(SrBridgeZtvOutput.ZtvCurveSelection,Strings.LocalizedTextTen, true )
                },
                { 
                    SrBridgeZtvOutput.UserSpecifiedCurves, 
                    new ContainerParameter<UserSpecifiedCurve>(SrBridgeZtvOutput.UserSpecifiedCurves,"")
                }
            };
        }

        #endregion

        #region Private Methods

        private void SetDefaultValues()
        {
            HasEnabled = false;

            ((Parameter<byte>)Parameters[SrBridgeZtvOutput.ZtvCurveSelection]).Min = SrBridgeZtvOutputViewModelDefaults.ZtvCurves.Keys.Min();
            ((Parameter<byte>)Parameters[SrBridgeZtvOutput.ZtvCurveSelection]).Max = SrBridgeZtvOutputViewModelDefaults.ZtvCurves.Keys.Max();
            ((Parameter<byte>)Parameters[SrBridgeZtvOutput.ZtvCurveSelection]).Value = SrBridgeZtvOutputViewModelDefaults.ZtvCurves.Keys.First();

            // Each default tuple becomes one UserSpecifiedCurve, built from Item1 and Item2.
            foreach (var selected in SrBridgeZtvOutputViewModelDefaults.DefaultUserSelectedCurve)
            {
                UserSpecifiedCurves.Parameters.Add(new UserSpecifiedCurve(selected.Item1, selected.Item2));
            }
        }

        #endregion
    }
}
