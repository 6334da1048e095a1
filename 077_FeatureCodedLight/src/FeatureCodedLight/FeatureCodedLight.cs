using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureCodedLight
{
  /// <summary>
  /// Main class of the FeatureCodedLight feature plugin.
  /// </summary>
  public class FeatureCodedLight : IFeaturePlugin
  {
    /// <summary>
    /// The FeatureId this feature covers
    /// </summary>
    public string FeatureId => FeatureSet.CodedLight.FeatureId;

    #region Public Methods

    /// <summary>
    /// Provides the script to control a device feature
    /// </summary>
    /// <param name="scriptId">ID of the script (can be null).</param>
    /// <param name="commManager">The communication manager.</param>
    /// <param name="specialParametersObject">Additional parameters if available</param>
    /// <returns>A new script instance if scriptId matches, otherwise {null}.</returns>
    public FeatureGenerics.Scripts.FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
    {
      // Script ids are matched exactly and case-sensitively; any other id, including null, returns
      // null.
      if (scriptId == "Debug.FeatureCodedLight")
      {
        return new PrimaryBankHandler(commManager);
      }
      if (scriptId == "UsbCdc.FeatureCodedLight")
      {
        return new SecondaryBankHandler(commManager);
      }

      return null;
    }

    /// <summary>
    /// Provides the view model to display a feature in the UI.
    /// </summary>
    /// <param name="featureId">The feature's ID</param>
    /// <param name="readableName">The feature's readable name</param>
    /// <param name="featureVersion">Feature version to use</param>
    /// <param name="specialParametersObject">Additional parameters if available</param>
    /// <returns>A new View Model instance.</returns>
    public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
    {
      // The passed featureId and readableName are ignored; the feature's own id and short name are
      // always used, with only the version taken from the caller.
      return new CodedLightViewModel(FeatureSet.CodedLight.FeatureId, FeatureSet.CodedLight.ShortName, featureVersion);
    }

    public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
    {
      // no parameters to read; nothing to do
    }

    /// <summary>
    /// Provides the data handler to load/save the view model/other objects.
    /// </summary>
    /// <param name="viewModel">The feature's view model</param>
    /// <param name="featureSet">The complete other set</param>
    /// <param name="privilegesData">The access right for the current user</param>
    /// <returns>A new Data Handler instance.</returns>
    public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
    {
      // The feature set and privileges are not used; the handler depends only on the view model.
      return new CodedLightDataHandler(viewModel);
    }

    #endregion
  }
}
