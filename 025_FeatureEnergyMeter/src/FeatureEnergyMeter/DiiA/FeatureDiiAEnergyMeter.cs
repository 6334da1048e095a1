using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;

namespace FeatureEnergyMeter.DiiA
{
	/// <summary>
	/// Plugin entry point shared by the DiiA energy features (active, apparent and load side
	/// energy): the host finds it under the DiiA energy meter id and names the concrete feature
	/// through the view model's id and name.
	/// </summary>
	public class FeatureDiiAEnergyMeter : IFeaturePlugin
	{
		internal const string ActiveEnergyScriptId = nameof(ActiveEnergyScript);
		internal const string ApparentEnergyScriptId = nameof(ApparentEnergyScript);
		internal const string LoadSideEnergyScriptId = nameof(EnergyMeterReader);

		public string FeatureId => Utility.FeatureSet.DiiAEnergyMeter.FeatureId;

		/// <summary>
		/// An id that matches none of the DiiA energy scripts yields null.
		/// </summary>
		public FeatureScript GetScript(string scriptId, CommLayer.ICommunicationManager commManager, object specialParametersObject = null)
		{
			switch (scriptId)
			{
				case ActiveEnergyScriptId:
					return new ActiveEnergyScript(commManager);
				case ApparentEnergyScriptId:
					return new ApparentEnergyScript(commManager);
				case LoadSideEnergyScriptId:
					return new EnergyMeterReader(commManager);
				default:
					return null;
			}
		}

		/// <summary>
		/// Without an id or name the view model takes the DiiA energy meter's own.
		/// </summary>
		public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
		{
			return new DiiAEnergyViewModel(featureId ?? FeatureId, readableName ?? Utility.FeatureSet.DiiAEnergyMeter.ShortName, featureVersion);
		}

		/// <summary>
		/// The readings come from the device, not from its properties, so nothing is taken over.
		/// </summary>
		public void InitializeViewModel(DeviceLayerInterface.IDeviceProperties properties, FeatureViewModel viewModel, NetworkLayout.NetworkNode readNode = null)
		{
		}

		public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, Utility.IFeatures featureSet = null, PrivilegesData privilegesData = null)
		{
			return new DiiAEnergyHandler(viewModel);
		}
	}
}
