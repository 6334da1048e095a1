/*
 * Concrete view model for the feature that subscribes to its events when it is built and again
 * after every Copy.
 */
using System;
using FeatureGenerics.ViewModel;
using System.Globalization;

namespace FeatureSrBridgeRelaySwitchedOutput
{
    public sealed class SrBridgeRelaySwitchedOutputViewModel : SrBridgeRelaySwitchedOutputViewModelData
    {
        public SrBridgeRelaySwitchedOutputViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }



        public override void Copy(FeatureViewModel model)
        {
            try
            {
                // Events stay detached while base.Copy overwrites the state and are reattached
                // before a single ViewModelChanged notice is raised.
                UnsubscribeEvents();
                base.Copy(model);

                SubscribeEvents();
                InvokeViewModelChanged();
            }
            catch (Exception innerEx)
            {
                // Any failure is rethrown with a message naming the source model's FeatureId, with
                // the original exception kept as the inner exception.
                throw new Exception(string.Format(CultureInfo.InvariantCulture,
                    FeatureGenerics.FeatureGenericStrings.Exception_CopyUpdateModelClass, model.FeatureId), innerEx);
            }
        }
    }
}
