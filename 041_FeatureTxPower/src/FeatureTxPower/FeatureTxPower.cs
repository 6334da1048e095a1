/*
 * Exposes the TxPower feature as a plugin by handing out its script, view model, initializer and
 * data handler. The view model and data handler it builds are the ones that read and write the
 * TxPower value through the script. GetViewModel always uses the TxPower feature id and short name
 * and never uses the id, name or special parameters passed in.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Utility;

namespace FeatureTxPower
{
	public class FeatureTxPower : IFeaturePlugin
	{
		public string FeatureId => FeatureSet.TxPower.FeatureId;

		public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
		{
			// Only the id "TxPowerScript" is recognised: it gets a TxPowerBankDevice bound to the
			// given communication manager, and any other id gets null.
			if (scriptId == "TxPowerScript")
			{
				return new TxPowerBankDevice(commManager);
			}
			return null;
		}

		public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
		{
			return new TxPowerViewModel(FeatureSet.TxPower.FeatureId, FeatureSet.TxPower.ShortName, featureVersion, null);
		}

		public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
		{
			TxPowerViewModelInitializer.Initialize(properties, viewModel);
		}

		public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
		{
			return new TxPowerDataHandler(viewModel);
		}
	}
}
