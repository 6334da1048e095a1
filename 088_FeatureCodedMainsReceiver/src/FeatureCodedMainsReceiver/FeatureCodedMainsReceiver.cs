using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureCodedMainsReceiver
{
    /// <summary>
    /// Plugin of the coded mains receiver: its control output, kept in one memory bank.
    /// </summary>
    public class FeatureCodedMainsReceiver : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.CodedMainsReceiver.FeatureId;

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return scriptId == "MemoryBankScript" ? new MemoryBankScript(commManager) : null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new CodedMainsReceiverViewModel(FeatureSet.CodedMainsReceiver.FeatureId, FeatureSet.CodedMainsReceiver.ShortName, featureVersion);
        }

        /// <summary>
        /// Nothing is taken from the device properties.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new CodedMainsReceiverDataHandler(viewModel);
        }
    }
}
