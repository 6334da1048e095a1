/*
 * Acts as the plugin entry point for the energy meter feature. It creates a script for a known
 * script id, an EnergyMeterViewModel, a binder call to fill that view model, and an
 * EnergyMeterFeature data handler. The handler receives the view model this plugin produced.
 */
using FeatureEnergyMeter.DiiA;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;

namespace FeatureEnergyMeter
{
	public class FeatureEnergyMeter : IFeaturePlugin
	{
		public string FeatureId => Utility.FeatureSet.EnergyMeter.FeatureId;

		public FeatureScript GetScript(string scriptId, CommLayer.ICommunicationManager commManager, object specialParametersObject = null)
		{
			// The ids are checked in order with ordinary string equality, so the first match
			// decides which script type is created.
			if (scriptId == StringTable.pm(20003))
			{
				return new EnergyCounterDevice(commManager);
			}
			if (scriptId == StringTable.pm(20016))
			{
				return new ActualPowerDevice(commManager);
			}
			if (scriptId == StringTable.pm(19969))
			{
				return new PowerMeterDevice(commManager);
			}
			if (scriptId == StringTable.pm(19990))
			{
				return new UnitEnergyDevice(commManager);
			}
			if (scriptId == StringTable.pm(20071))
			{
				return new EnergyValuesScript(commManager);
			}
			// An id that matches none of the checks, including null, yields null rather than an
			// exception.
			return null;
		}

		public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
		{
			// Only featureVersion is used here; the id and short name always come from the
			// EnergyMeter feature set.
			return new EnergyMeterViewModel(Utility.FeatureSet.EnergyMeter.FeatureId, Utility.FeatureSet.EnergyMeter.ShortName, featureVersion);
		}

		public void InitializeViewModel(DeviceLayerInterface.IDeviceProperties properties, FeatureViewModel viewModel, NetworkLayout.NetworkNode readNode = null)
		{
			EnergyMeterBinder.BindEnergyMeterViewModel(properties, viewModel);
		}

		public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, Utility.IFeatures featureSet = null, PrivilegesData privilegesData = null)
		{
			// The as conversion passes null to the handler when the view model is of another type,
			// while FeatureVersion is still read from the original object.
			return new EnergyMeterFeature(viewModel as EnergyMeterViewModel, viewModel.FeatureVersion);
		}
	}
}
