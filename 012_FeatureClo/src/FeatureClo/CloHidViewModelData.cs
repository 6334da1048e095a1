namespace FeatureClo
{
    using System.Collections.Generic;
    using FeatureGenerics.ViewModel;

    /// <summary>
    /// Represents the CLO feature with the human induced disturbance option enabled (CLO-HID)
    /// </summary>
    public class CloHidViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Class used to hide constants
        /// </summary>
        private static class ParameterNames
        {
            /// <summary>
            /// Gets the constant to be used when searching for the parameter named 'Reset' in the parameter dictionary
            /// </summary>
            public static string ResetParameterName
            {
                // The key is fetched from the message table on every read, so the same call must
                // be used wherever this parameter is added or looked up.
                get { return MessageTable.mu(31198); }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CloHidViewModelData" /> class
        /// </summary>
        /// <param name="featureId">The feature id</param>
        /// <param name="readableName">The readable name of the feature for presenting on a graphical user interface</param>
        /// <param name="featureVersion">The version of the device firmware that is required for the feature to be enabled on the device</param>
        /// <param name="featureIdExtension">The value of the extension belonging to the feature id tag for the feature</param>
        public CloHidViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Initialize parameters
            this.InitializeParameterDictionary();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CloHidViewModelData" /> class.
        /// </summary>
        /// <param name="model">The view model that should be copied</param>
        private CloHidViewModelData(CloHidViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // Initialize parameters
            this.InitializeParameterDictionary();

            // Copy data from argument
            this.Copy(model);
        }

        /// <summary>
        /// Determines whether the given view model holds the same data as this view model, as read from a device
        /// </summary>
        /// <param name="other">Model to compare with</param>
        /// <param name="compareEnable">Determines whether the enabled setting should be compared</param>
        /// <param name="compareConfiguration">Determines whether the configuration settings should be compared (such as maximum working hours, initial power level etc.)</param>
        /// <returns>The Boolean value to be returned</returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            CloHidViewModelData cloFeatureViewModel = other as CloHidViewModelData;

            // Any other feature type, or null, is never equal to this model.
            if (cloFeatureViewModel == null)
            {
                return false;
            }

            // Version and the presence of an enabled setting are always compared; a mismatch here
            // makes the models unequal whatever the flags say.
            bool isEqual = this.HasEnabled == cloFeatureViewModel.HasEnabled && this.FeatureVersion == cloFeatureViewModel.FeatureVersion;

            if (compareEnable)
            {
                // The configuration flag is not consulted, so the Reset parameter never takes part
                // in the comparison.
                isEqual &= this.FeatureEnabled == cloFeatureViewModel.FeatureEnabled;
            }

            return isEqual;
        }

        /// <summary>
        /// Gets a parameter referencing the data from the parameter dictionary
        /// </summary>
        public Parameter<bool> Reset
        {
            // Throws if the dictionary was replaced without this key, or if the entry is not a
            // boolean parameter.
            get { return (Parameter<bool>)this.Parameters[ParameterNames.ResetParameterName]; }
        }

        /// <summary>
        /// Creates a copy of this view model
        /// </summary>
        /// <returns>The copied view model</returns>
        public override object Clone()
        {
            // The private copy constructor rebuilds the parameter dictionary before copying, so
            // the clone never shares parameter instances with this model.
            return new CloHidViewModelData(this);
        }

        /// <summary>
        /// Copies the data from a given view model to this view model instance. NOTE: Data is copied by value, not by reference (e.g. modifying FeatureEnabled in the copied view model instance will not modify the FeatureEnabled settings of the source view model instance)
        /// </summary>
        /// <param name="model">The source view model instance that should be copied</param>
        public override void Copy(FeatureViewModel model)
        {
            // Copy the information
            base.Copy(model);

            // Notify that the view model has changed
            this.InvokeViewModelChanged(true);
        }

        /// <summary>
        /// Initializes the parameter dictionary
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Add parameters to the dictionary in this particular order.
            this.Parameters = new Dictionary<string, Parameter>() { { ParameterNames.ResetParameterName, new Parameter<bool>(ParameterNames.ResetParameterName, Strings.CloHidResetReadableName, false, 1, true) } };
        }
    }
}
