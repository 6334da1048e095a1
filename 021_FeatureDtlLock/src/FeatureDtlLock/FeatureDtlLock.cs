using CommLayer;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System;
using Utility;

namespace FeatureDtlLock
{
	/// <summary>
	/// Feature plugin class for DTL Lock feature. This class is used for creating DTL Lock view models, data handlers, scripts, and initializing the view model.
	/// </summary>
	public class FeatureDtlLock : IFeaturePlugin
	{
		/// <summary>
		/// Gets feature name (FeatureId) for DTL Lock.
		/// </summary>
		/// <value>
		/// Feature name for DTL Lock feature.
		/// </value>
		public string FeatureId
		{
			get
			{
				return FeatureSet.DtlLock.FeatureId;
			}
		}

		/// <summary>
		/// Gets the script for requested DTL Lock script id.
		/// </summary>
		/// <param name="scriptId">Script id.</param>
		/// <param name="commManager">The comm manager.</param>
		/// <param name="specialParametersObject">Not used.</param>
		/// <returns>Returns script for DTL Lock, or null for an unknown script id.</returns>
		public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
		{
			// Only the DTL lock script id is recognised; any other id returns null, so callers
			// must check the result.
			if (scriptId == FeatureSet.DtlLock.Script)
			{
				return new MemoryBankAccessor(commManager);
			}
			return null;
		}

		/// <summary>
		/// Gets the view model.
		/// The view model is the top class that contains all the values from the device and offline DCF values and can be saved as a DCF file.
		/// The name value pairs of DTL Lock are initialized.
		/// </summary>
		/// <returns>
		/// Returns DtlLockViewModel
		/// </returns>
		public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
		{
			// The featureId and readableName arguments are ignored; the id and short name always
			// come from FeatureSet, with no id extension.
			return new DtlLockViewModel(FeatureSet.DtlLock.FeatureId, FeatureSet.DtlLock.ShortName, featureVersion, null);
		}

		/// <summary>
		/// Initializes the view model for the DTL Lock feature.
		/// </summary>
		/// <param name="properties">The device properties.</param>
		/// <param name="viewModel">The feature view model.</param>
		/// <param name="readNode">Not used.</param>
		/// <exception cref="System.ArgumentException"></exception>
		/// <exception cref="System.InvalidCastException"></exception>
		public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
		{
			DtlLockInitializer.InitializeModel(properties, viewModel);
		}

		/// <summary>
		/// Gets the data handler.
		/// </summary>
		/// <param name="viewModel">The view model.</param>
		/// <param name="featureSet">Not used.</param>
		/// <param name="privilegesData">Not used.</param>
		/// <returns></returns>
		public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
		{
			// A view model that is not DtlLockViewModel is passed on as null rather than raising
			// an error here.
			return new DtlLockDataHandler(viewModel as DtlLockViewModel);
		}
	}
}
