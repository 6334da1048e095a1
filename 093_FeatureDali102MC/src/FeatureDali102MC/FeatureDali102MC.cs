/*
 * Plugin for the Dali102MC feature that reports its id and hands out its scripts, view model and
 * data handler. GetViewModel builds the model, InitializeViewModel passes it with the device
 * properties to DeviceFeatureInitializer, and GetDataHandler wraps that same model.
 */
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureDali102MC
{
	public class FeatureDali102MC : IFeaturePlugin
	{
		public string FeatureId
		{
			get
			{
				return Utility.FeatureSet.Dali102MC.FeatureId;
			}
		}

		/// <summary>
		/// Returns a new sync or access script bound to commManager for the two matching catalog
		/// ids; any other id gets null.
		/// </summary>
		public FeatureScript GetScript(string scriptId, CommLayer.ICommunicationManager commManager, object specialParametersObject = null)
		{
			if (scriptId == MessageCatalog.of(13041))
			{
				return new ChannelSettingsSync(commManager);
			}
			if (scriptId == MessageCatalog.of(12995))
			{
				return new ChannelSettingsAccess(commManager);
			}
			return null;
		}

		/// <summary>
		/// The id and short name always come from the feature set; featureId, readableName and
		/// specialParametersObject are ignored.
		/// </summary>
		public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
		{
			return new Dali102MCViewModel(Utility.FeatureSet.Dali102MC.FeatureId, Utility.FeatureSet.Dali102MC.ShortName, featureVersion, default(int?));
		}

		public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
		{
			DeviceFeatureInitializer.ValidateAndInitialize(properties, viewModel);
		}

		public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
		{
			return new Dali102MCDataHandler(viewModel);
		}
	}
}
