/*
 * Plugin entry for the feature: it supplies the id, a script, a view model, the initializer call
 * and a data handler, each tied to FeatureSet.Dali207DC ids.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

namespace FeatureDali207DC
{
  public class FeatureDali207DC : IFeaturePlugin
  {
    public string FeatureId
    {
      get
      {
        return FeatureSet.Dali207DC.FeatureId;
      }
    }

    public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
    {
      // Only this exact script id yields a script; any other id, including null, returns null.
      if (scriptId == "FeatureDali207DC.DALI207")
        return new Dali207DCScriptV1(commManager);
      return null;
    }

    public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
    {
      // featureId, readableName and specialParametersObject are ignored; the ids come from
      // FeatureSet.Dali207DC and the extension is null.
      return new Dali207DCViewModel(FeatureSet.Dali207DC.FeatureId, FeatureSet.Dali207DC.ShortName, featureVersion, new int?());
    }

    public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
    {
      Dali207DCViewModelInitializer.Init(properties, viewModel);
    }

    public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
    {
      return new Dali207DataHandler(viewModel);
    }
  }
}
