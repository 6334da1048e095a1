using System;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using DeviceLayerInterface;
using NetworkLayout;
using CommLayer;
using Utility;

namespace FeatureLcu2070
{
	/// <summary>
	/// Implementation of the FeaturePlugin interface for the Lcu2070 feature
	/// </summary>
	public class FeatureLcu2070 : IFeaturePlugin
	{
		/// <summary>
		/// Returns the feature identifier
		/// </summary>
		public string FeatureId
		{
			// The identifier always comes from FeatureSet.Lcu2070, so it matches the id that
			// GetViewModel and the data handler use.
			get { return FeatureSet.Lcu2070.FeatureId; }
		}

		/// <summary>
		/// Returns an instance of the FeatureScript class corresponding to the provided script id
		/// </summary>
		/// <param name="scriptId">Script to create the instance of</param>
		/// <param name="commManager">Instance of the communication manager to use to communicate with device</param>
		/// <param name="specialParametersObject">Special parameters object (optional)</param>
		/// <returns>An instance of the Script class representing the Lcu2070 scripts</returns>
		public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
		{
			// Only the single Lcu2070 script id is recognised. Any other id yields null, so
			// callers must handle a missing script.
			switch (scriptId)
			{
				case FeatureScriptIds.Lcu2070FeatureScript:
					return new MemoryBankSettingsScript(commManager);
				default:
					return null;
			}
		}

		/// <summary>
		/// Returns an FeatureViewModel object with default values
		/// </summary>
		/// <param name="featureVersion">Version of the Lcu2070 to create the view model for</param>
		/// <param name="featureId">Feature Id for the Lcu2070 feature</param>
		/// <param name="readableName">Readable Name for the Lcu2070 feature</param>
		/// <param name="specialParametersObject">Special parameters object (optional)</param>
		/// <returns>An instance of the FeatureViewModel object</returns>
		public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
		{
			// The optional featureId and readableName arguments are ignored. The id and short name
			// always come from FeatureSet.Lcu2070, and only the version is passed through.
			return new Lcu2070ViewModel(FeatureSet.Lcu2070.FeatureId, FeatureSet.Lcu2070.ShortName, featureVersion);
		}

		/// <summary>
		/// Initializes the feature view model with the values from the network device properties
		/// </summary>
		/// <param name="properties">Device Properties in which the feature is contained</param>
		/// <param name="viewModel">View Model to initialize</param>
		public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
		{
			// Nothing is taken from the device properties here. Group values reach the view model
			// only through the data handler's read path.
			return;
		}
		
		/// <summary>
		/// Returns an instance of the FeatureDataHandlerBase abstract class which implements methods to load and save feature data
		/// </summary>
		/// <param name="viewModel">View model to use with the data handler</param>
		/// <param name="privilegesData">Privilege data to use with the data handler</param>
		/// <param name="featureSet">Feature-set data to use with the data handler</param>
		/// <returns>An instance of the FeatureDataHandlerBase abstract class</returns>
		public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
		{
			// A view model of any other type becomes null through the as-cast instead of throwing
			// here.
			return new Lcu2070DataHandler(viewModel as Lcu2070ViewModel);
		}
	}
}
