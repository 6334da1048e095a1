using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Validator;
using Utility;

namespace FeatureFcc
{
    /// <summary>
    /// Class that contains the ViewModel for Fcc Data on real device.
    /// Inherits from FeatureViewModel
    /// </summary>
    public class FccViewModelData : FeatureViewModel
    {
        #region Constructor

        /// <summary>
        /// Only constructor used in production.
        /// </summary>
        /// <param name="featureId">The id of the feature. This is NOT the Id of the extension or history!</param>
        /// <param name="readableName">The readable name of the ViewModel.</param>
        /// <param name="featureVersion">The feature version (default is 1).</param>
        /// <param name="featureIdExtension">Extension id. Default is null!</param>
        public FccViewModelData(string featureId,string readableName,
        int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // set the validate model
            ValidateModelDelegate = FccViewModelValidator.MarkInvalidParameters;

            // set the correct model
            CorrectModelDelegate = FccViewModelValidator.ResetToDefaultsAndValidate;

            // initializes the parameter dictionary
            InitializeParameterDictionary();

            // applies the default configuration of the parameters
            UpdateViewModelConfiguration();

      }
        /// <summary>
        /// Constructor used for deep copy. Should not be used for production!
        /// </summary>
        /// <param name="model">FccViewModelData that shall be copied</param>
        private FccViewModelData(FccViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // set the validate model
            ValidateModelDelegate = FccViewModelValidator.MarkInvalidParameters;

            // set the correct model
            CorrectModelDelegate = FccViewModelValidator.ResetToDefaultsAndValidate;

            // initializes the parameter dictionary
            InitializeParameterDictionary();

            //Copy (deep)
            base.Copy(model);
            
        }

        #endregion Constructor

        /// <summary>
        /// Property to get the default value for the ZigBee channel
        /// </summary>
        public int ZigBeeChannelDefaultValue => (int)LightDeviceConfiguration.ZigBeeDefaultChannel;

        /// <summary>
        /// Property to get the deafult value for Fcc Tx Power
        /// </summary>
        public int TxPowerDefaultValue => (int)LightDeviceConfiguration.HighTxPower;

        #region Public Properties

        /// <summary>
        /// Whether the test mode may be edited; a new model starts enabled only when it is.
        /// </summary>
        public bool IsEditable { get; set; }

        /// <summary>
        /// Gets the TestId parameter of the Fcc test,
        /// </summary>
        public Parameter<int> TestId => (Parameter<int>)Parameters[FeatureSet.Fcc.TestId];

        /// <summary>
        /// Gets the ZigBeeChannel parameter of the Fcc test.
        /// </summary>
        public Parameter<int> ZigBeeChannel => (Parameter<int>)Parameters[FeatureSet.Fcc.ZigBeeChannel];

        /// <summary>
        /// Gets the TxPower parameter of the Fcc test.
        /// </summary>
        public Parameter<int> TxPower => (Parameter<int>)Parameters[FeatureSet.Fcc.TxPower];

        /// <summary>
        /// Gets the LightLevel parameter of the Fcc test.
        /// </summary>
        public Parameter<int> LightLevel => (Parameter<int>)Parameters[FeatureSet.Fcc.LightLevel];

        /// <summary>
        /// Sets the Tx Power value to the dfeault Tx Power specified for Fcc tests
        /// </summary>
        public void SetTxPowerToDefaultValue()
        {
            // TxPowerDefaultValue is the same value that UpdateViewModelConfiguration assigns as
            // the initial Tx power, so this restores the starting value.
            TxPower.Value = TxPowerDefaultValue;
        }

        /// <summary>
        /// Sets teh Zigbee to its default value
        /// </summary>
        public void SetZigBeeChannelToDefault()
        {
            // The default channel matches the one assigned in UpdateViewModelConfiguration, so
            // this restores the starting channel.
            ZigBeeChannel.Value = ZigBeeChannelDefaultValue;
        }
        #endregion Public Properties

        #region Public methods
        /// <summary>
        /// Makes a deep copy of the ViewModel.
        /// </summary>
        /// <returns> cloned FccViewModelData</returns>
        public override object Clone()
        {
            // The private copy constructor sets the validator delegates, builds the parameter
            // dictionary and then deep copies into it through the base class; it does not apply
            // the default configuration, so copied values are kept.
            var clonedModel = new FccViewModelData(this);
            return clonedModel;
        }

        /// <summary>
        /// Compares an other  FccViewModelData object with current one.
        /// </summary>
        /// <param name="other">Object to compare with</param>
        /// <param name="compareEnable">Indicator of enable should be compared in this method </param>
        /// <param name="compareConfiguration">Indicator that configuration should be compared in this method </param>
        /// <returns></returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // A model of any other type, or null, is not compared parameter by parameter.
            var otherFccViewModelData = other as FccViewModelData;
            if (otherFccViewModelData == null)
            {
                // With a mismatched or null model the result is just this model's enabled state,
                // so an enabled FCC model counts as equal to a foreign model and a disabled one
                // does not.
                return FeatureEnabled;
            }

            //do feature specific parameter compare
            //no list except parameters
            return EqualsWithParams(otherFccViewModelData, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Copy's the parameters from the Model into the <see langword="new"/> Model (Model from type FccViewModelData)
        /// </summary>
        /// <param name="model">Model used as reference</param>
        public override void Copy(FeatureViewModel model)
        {

            // Only FCC view models are accepted; any other model type or null is rejected before
            // the base copy changes anything.
            var modelToCopyFrom = model as FccViewModelData;
            // if model does not match the current model
            if (modelToCopyFrom == null)
            {
                throw new ArgumentException(@"The provided model doesn't match the current model!");
            }

            // The base copy runs only after the type check has passed, so a rejected model leaves
            // this instance unchanged.
            base.Copy(model);

            //raise changed event
            InvokeViewModelChanged();
        }

        /// <summary>
        /// Initializes the parameter dictionary.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Each key must match the id passed to its Parameter, because the typed properties
            // look parameters up by the same FeatureSet.Fcc constants and cast them to
            // Parameter<int>; a missing key or another type would throw there.
            Parameters = new Dictionary<string, Parameter>
            {
                {
                    FeatureSet.Fcc.TestId,
                    new Parameter<int>(FeatureSet.Fcc.TestId, //ID
                        Strings.TestIdName) //Label

                },
                {
                    FeatureSet.Fcc.ZigBeeChannel,
                    new Parameter<int>( FeatureSet.Fcc.ZigBeeChannel, //ID
                        Strings.ZigBeeChannelName) //Label
                },
                {
                    FeatureSet.Fcc.TxPower,
                    new Parameter<int>(FeatureSet.Fcc.TxPower, //ID
                        Strings.TxPowerName) //Label
                },
                {
                    FeatureSet.Fcc.LightLevel,
                    new Parameter<int>( FeatureSet.Fcc.LightLevel, //ID
                        Strings.LightLevelName) //Label
                },
            };
        }
        #endregion Public methods
        #region Temporary section for static values

        //Temporary added to remove static dependency for now.
        /// <summary>
        /// Updates the view model configuration from different branches.
        /// </summary>
        private void UpdateViewModelConfiguration()
        {

            //For now only for FCC: 
            FeatureEnabled = IsEditable;

            // The test id range runs from CenterFrequency to LightLevel, so the enum values of the
            // four tests are assumed to lie in that range in this order.
            TestId.Min = (int)TestIds.CenterFrequency;
            TestId.Max = (int)TestIds.LightLevel;
            TestId.Value = (int)TestIds.CenterFrequency;
            //FOR SCRIPTING
            ZigBeeChannel.Min = (int)LightDeviceConfiguration.ZigBeeMinChannel;
            ZigBeeChannel.Max = (int)LightDeviceConfiguration.ZigBeeMaxChannel;
            // Min and Max are set before Value in each block, so the initial value is assigned
            // against the limits that are meant for it.
            ZigBeeChannel.Value = (int)LightDeviceConfiguration.ZigBeeDefaultChannel;

            // Here Max is set before Min, unlike the other blocks; the initial light level is the
            // maximum.
            LightLevel.Max = (int)LightDeviceConfiguration.LightLevelMax;
            LightLevel.Min = (int)LightDeviceConfiguration.LightLevel_Min;
            LightLevel.Value = (int)LightDeviceConfiguration.LightLevelMax;

            // The Tx power range runs from LowTxPower to TxPowerMax, while the initial value is
            // HighTxPower, matching TxPowerDefaultValue.
            TxPower.Min = (int)LightDeviceConfiguration.LowTxPower;
            TxPower.Max = (int)LightDeviceConfiguration.TxPowerMax;
            TxPower.Value = (int)LightDeviceConfiguration.HighTxPower;

        }
        #endregion Temporary section for static values
    }
}
