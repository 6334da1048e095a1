/*
 * Exposes step dimming to the plugin host by reporting the feature id and building its script,
 * view model and data handler.
 */
using CommLayer;
using Utility;
using NetworkLayout;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;

namespace FeatureStepDimming
{
	/// <summary>
	/// Plugin class for dimming.
	/// implementing all methods.
	/// </summary>
	public class FeatureStepDimming : IFeaturePlugin
	{
		#region IFeaturePlugin Members

		public string FeatureId
		{
			get
			{
				return FeatureSet.StepDimming.FeatureId;
			}
		}

		public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
		{
			switch (scriptId)
			{
				case StepDimming.ScriptId:
					return new StepDimmingFeature(commManager);
			}
			// Any other script id returns null.
			return null;
		}

		public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
		{
			// The featureId, readableName and special parameters are ignored: the id and short
			// name always come from FeatureSet.StepDimming.
			return new StepDimmingViewModel(FeatureSet.StepDimming.FeatureId, FeatureSet.StepDimming.ShortName, featureVersion);
		}

		public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
		{
			// readNode is not used; setup depends only on the device properties.
			ViewModelInitializer.InitializeViewModel(properties, viewModel);
		}

		public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
		{
			// The as cast turns anything but a StepDimmingViewModel into null before it reaches
			// the handler.
			return new StepDimmingDataHandler(viewModel as StepDimmingViewModel);
		}
		#endregion
	}
}
