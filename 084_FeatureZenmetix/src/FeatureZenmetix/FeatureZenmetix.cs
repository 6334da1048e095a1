using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using Utility;
using CommLayer;
using DeviceLayerInterface;
using NetworkLayout;
#nullable disable


#nullable restore
namespace FeatureZenmetix
{
  public class FeatureZenmetix : IFeaturePlugin
  {
    public string FeatureId => FeatureSet.Zenmetix.FeatureId;

    public FeatureScript GetScript(
      string scriptId,
      ICommunicationManager commManager,
      object specialParametersObject = null)
    {
      // Only the script id "Zenmetix" is served; any other id returns null, so callers must handle a
      // missing script.
      if (!(scriptId == "Zenmetix"))
        return null;
      return new DimmerChannel(commManager);
    }

    public FeatureViewModel GetViewModel(
      int featureVersion,
      string featureId = null,
      string readableName = null,
      object specialParametersObject = null)
    {
      // The featureId and readableName arguments are ignored; the view model always gets the Zenmetix
      // id and short name.
      return new ZenmetixViewModel(FeatureSet.Zenmetix.FeatureId, FeatureSet.Zenmetix.ShortName, featureVersion, new int?());
    }

    /// <summary>
    /// Leaves the view model unchanged, whatever properties or node are passed.
    /// </summary>
    public void InitializeViewModel(
      IDeviceProperties properties,
      FeatureViewModel viewModel,
      NetworkNode readNode = null)
    {
    }

    public FeatureDataHandlerBase GetDataHandler(
      FeatureViewModel viewModel,
      IFeatures featureSet = null,
      PrivilegesData privilegesData = null)
    {
      return new ZenmetixDataHandler(viewModel);
    }
  }
}
