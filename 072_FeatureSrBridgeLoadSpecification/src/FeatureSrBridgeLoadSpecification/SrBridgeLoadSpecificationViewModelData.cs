using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using FeatureGenerics;
using System;
using Utility;

namespace FeatureSrBridgeLoadSpecification
{
    /// <summary>
    /// A view model for FeatureSrBridgeLoadSpecification
    /// </summary>
    public class SrBridgeLoadSpecificationViewModelData : FeatureViewModel
    {
        #region Functions

        /// <summary>
        /// Constructor for the view model object for the SrBridgeLoadSpecification feature.
        /// </summary>
        /// <param name="featureId"></param>
        /// <param name="readableName"></param>
        /// <param name="featureVersion"></param>
        /// <param name="featureIdExtension"></param>
        public SrBridgeLoadSpecificationViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The parameters must exist before anything reads PowerLimit or
            // MinimumLampDetectionDimLevel, which cast entries of this dictionary.
            InitializeParameterDictionary();
            FeatureEnabledEvent();
        }

        /// <summary>
        /// Copy the config of another instance, model, to this instance
        /// </summary>
        /// <param name="model">Instance of SrBridgeLoadSpecificationViewModelData to copy</param>
        public SrBridgeLoadSpecificationViewModelData(SrBridgeLoadSpecificationViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // The copy constructor builds its own parameter dictionary before copying, so the
            // clone does not share parameter objects with the source.
            InitializeParameterDictionary();
            // The base copy is called directly, which skips the type check and change notification
            // done by this class's Copy override.
            base.Copy(model);
        }

        /// <summary>
        /// Power limit parameter
        /// </summary>
        public Parameter<int> PowerLimit { get { return (Parameter<int>)Parameters[FeatureSet.SrBridgeLoadSpecification.PowerLimit]; } }

        /// <summary>
        /// Minimum lamp detection dimming level parameter
        /// </summary>
        public Parameter<byte> MinimumLampDetectionDimLevel { get { return (Parameter<byte>)Parameters[FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevel]; } }

        /// <summary>
        /// Create a new object of the ViewModel as a copy of this one
        /// </summary>
        /// <returns>The object copy</returns>
        public override object Clone()
        {
            // Clone returns the data class, not the sealed view model subclass, even when called
            // on a SrBridgeLoadSpecificationViewModel.
            return new SrBridgeLoadSpecificationViewModelData(this);
        }

        /// <summary>
        /// Copies the configuration of a Load Specification FeatureViewModel into this instance.
        /// </summary>
        /// <param name="model">A LoadSpecification model to copy from.</param>
        public override void Copy(FeatureViewModel model)
        {
            // The cast only checks the type; a null or different model throws before any settings
            // are copied.
            SrBridgeLoadSpecificationViewModelData viewModel = model as SrBridgeLoadSpecificationViewModelData ?? throw new ArgumentException(Strings.ModelNullOrInvalid);

            base.Copy(model);
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Determines whether feature settings from the device are equal.
        /// </summary>
        /// <param name="other">The other feature's view model to compare to.</param>
        /// <param name="compareEnable">Indicates if the only feature settings to be compared are the enable and feature-specific supported statuses.</param>
        /// <param name="compareConfiguration">Indicates if configuration supplemental settings should be compared.</param>
        /// <returns>True if the device parameters are equal between two feature models.</returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // Throws for a null or different model instead of returning false, so callers must
            // pass the same feature type.
            SrBridgeLoadSpecificationViewModelData model = other as SrBridgeLoadSpecificationViewModelData ?? throw new ArgumentException(Strings.ModelNullOrInvalid);

            return EqualsWithParams(model, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Creates the feature parameters in the base dictionary.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // A new dictionary replaces any existing one, so calling this again discards the
            // current parameter values.
            Parameters = new Dictionary<string, Parameter>
            {
                { FeatureSet.SrBridgeLoadSpecification.PowerLimit, new Parameter<int>(FeatureSet.SrBridgeLoadSpecification.PowerLimit, Strings.Power, false, ParameterOrder.Zero, true) },
                { FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevel, new Parameter<byte>(FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevel, Strings.MinimumLampDetectionDimLevel, false, ParameterOrder.Zero, true) }
            };
        }

        /// <summary>
        /// Called from the main constructor only, so a copied instance gets HasEnabled from
        /// base.Copy rather than from here.
        /// </summary>
        private void FeatureEnabledEvent()
        {
            HasEnabled = true;
        }

        #endregion Functions
    }
}
