/*
 * Plugin entry point for the AOC multi-channel feature, creating its scripts, view model, binding
 * and data handler.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureAocMultiChannel
{
	public class FeatureAocMultiChannel : IFeaturePlugin
	{
		public string FeatureId
		{
			get { return FeatureSet.AocMultiChannel.FeatureId; }
		}

		public FeatureScript GetScript(string scriptId, ICommunicationManager commManager,
			object specialParametersObject = null)
		{
			// Unknown script ids, including null, produce null.
			if (scriptId == "V1")
			{
				return new AocMultiChannelScriptV1(commManager);
			}
			else if (scriptId == "V2")
			{
				return new AocMultiChannelScriptV2(commManager);
			}

			return null;
		}

		public FeatureViewModel GetViewModel(int featureVersion, string featureId = null,
			string readableName = null, object specialParametersObject = null)
		{
			// The featureId and readableName arguments are ignored; the ids always come from
			// FeatureSet.AocMultiChannel.
			return new AocMultiChannelViewModel(FeatureSet.AocMultiChannel.FeatureId, FeatureSet.AocMultiChannel.ShortName, featureVersion);
		}

		public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel,
			NetworkNode readNode = null)
		{
			AocMultiChannelBinder.BindDeviceProperties(properties, viewModel);
		}

		public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null,
			PrivilegesData privilegesData = null)
		{
			// A view model of another type reaches the handler as null because of the `as` cast.
			return new AocMultiChannelDataHandler(viewModel as AocMultiChannelViewModel);
		}
	}
}
