/*
 * Registers the multi-channel feature as a plugin: maps script ids to read and write scripts, and
 * creates, initializes and wraps its view model in a data handler.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System;
using Utility;
using static Utility.FeatureSet;

namespace FeatureCloMultiChannel
{
    public class FeatureCloMultiChannel : IFeaturePlugin
    {
        public string FeatureId
        {
            get { return CloMultiChannel.FeatureId; }
        }

        /// <summary>
        /// Only two exact script ids are recognised, one for reading and one for writing the
        /// configuration; any other id returns null.
        /// </summary>
        public FeatureScript GetScript(String scriptId, ICommunicationManager commManager, Object specialParametersObject = null)
        {
            if (scriptId == "FeatureCloMultiChannelReadFeatureConfigurationScript")
            {
                return new LegacyCloMultiChannelScript(commManager);
            }
            else if (scriptId == "FeatureCloMultiChannelWriteFeatureConfigurationScript")
            {
                return new AlternateCloMultiChannelScript(commManager);
            }
            return null;
        }

        /// <summary>
        /// Ignores featureId, readableName and specialParametersObject; the model always uses this
        /// plugin's FeatureId and short name.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, Object specialParametersObject = null)
        {
            return new CloMultiChannelViewModel(FeatureId, CloMultiChannel.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkLayout.NetworkNode readNode = null)
        {
            CloMultiChannelViewModelInitializer.Initialize(properties, viewModel);
        }

        /// <summary>
        /// The as cast hands the handler null when the view model is not a
        /// CloMultiChannelViewModel.
        /// </summary>
        public FeatureGenerics.DataHandler.FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, FeatureGenerics.DataHandler.PrivilegesData privilegesData = null)
        {
            return new CloMultiChannelDataHandler(viewModel as CloMultiChannelViewModel);
        }
    }
}
