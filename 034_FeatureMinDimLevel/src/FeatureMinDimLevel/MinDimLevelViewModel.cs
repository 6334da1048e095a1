/*
 * Holds a minimum dim level setting as one integer parameter, 0 to 100 and shown as a percentage,
 * stored in the base Parameters dictionary under a key looked up at runtime. The data class builds
 * the dictionary and the defaults, clones itself through a private copy constructor, and treats
 * another view model as equal only if it has the same data type. The sealed subclass unsubscribes
 * its events around the inherited Copy and then resubscribes them. As a result, each Copy on it
 * raises two change notifications: true from the inner Copy, then false.
 */
using System.Collections.Generic;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using DeviceLayerInterface;
using static Utility.FeatureSet;
using FeatureGenerics.ViewModel;

namespace FeatureMinDimLevel
{
    public sealed class MinDimLevelViewModel : MinDimLevelViewModelData
    {
        public MinDimLevelViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        /// <summary>
        /// Copies all the relevant data from the model to the viewmodel.
        /// </summary>
        /// <param name="model"></param>
        public override void Copy(FeatureViewModel model)
        {
            // Order matters here: unsubscribe, copy, resubscribe. The inner Copy already raises a
            // change with true, and a second change with false follows.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
    }

    public class MinDimLevelViewModelData : FeatureViewModel
    {
        #region CONSTANTS
        private const int MAX_MINDIMLEVEL_VALUE = 100;
        /// <summary>
        /// The key is looked up again on every access rather than cached; MinDimLevelValue and the
        /// dictionary setup both index by it.
        /// </summary>
        private static class ParameterKeys
        {
            public static string MinDimLevelKey { get { return EncodedStringLoader.LookupString(12447); } }
        }
        #endregion

        #region CONSTRUCTORS
        public MinDimLevelViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The dictionary must exist before the lines below, because MinDimLevelValue reads its
            // entry from Parameters by key.
            InitializeParameterDictionary();
            _enabled = true;
            MinDimLevelValue.Max = MAX_MINDIMLEVEL_VALUE;
            MinDimLevelValue.Min = 0;
            // Starts at 1, inside the 0 to 100 range that Min and Max have just set.
            MinDimLevelValue.Value = 1;
        }
        
        private MinDimLevelViewModelData(MinDimLevelViewModelData model):
            base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            // Calls FeatureViewModel.Copy directly, so this class's Copy override and its change
            // notification are skipped while cloning.
            base.Copy(model);
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// To keep track of event if a device support the minDimLevel feature or not.
        /// </summary>
        public bool HadDeviceParameter { get; set; }

        /// <summary>
        /// Gets or sets the MinDimLevel
        /// </summary>
        public Parameter<int> MinDimLevelValue { get { return (Parameter<int>)Parameters[ParameterKeys.MinDimLevelKey]; } }

        #region Mandatory Feature VIEWMODEL PROPERTIES

        public override object Clone()
        {
            return new MinDimLevelViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // A model of any other type gives false before the parameters are compared.
            if (other is MinDimLevelViewModelData otherViewModel)
            {
                return EqualsWithParams(other, compareEnable, compareConfiguration);
            }
            else
            {
                return false;
            }
        }
        #endregion
        #endregion

        #region METHODS

        #region Mandatory Feature VIEWMODEL Methods
        /// <summary>
        /// Copies all the relevant data from the model to the viewmodel.
        /// </summary>
        /// <param name="model"></param>
        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);
            // Raised only after the base copy has finished, so listeners see the copied values.
            InvokeViewModelChanged(true);
        }

        /// <summary>
        /// Initialize the parameter dictionary
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            //Initialize the custom parameter dictionary
            Parameters = new Dictionary<string, Parameter>()
            {               
                {ParameterKeys.MinDimLevelKey, new Parameter<int>(ParameterKeys.MinDimLevelKey, Strings.MinDimLevelValue, false, MAX_MINDIMLEVEL_VALUE) { Unit = FeatureGenericStrings.ViewModel_Percentage } }
            };
        }
        #endregion
        #endregion
    }
}
