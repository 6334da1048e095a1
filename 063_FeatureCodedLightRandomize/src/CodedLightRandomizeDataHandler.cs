/*
 * Turns a change of the feature's enabled flag into a write queued on the device script;
 * WriteEnabled reads FeatureEnabled from the model and hands it, with WriteNode, to the script's
 * QueueEnabledWrite inside ExecuteReadWriteFunction, tagged with the Enabled feature; received
 * data is ignored.
 */
using CommLayer;
using FeatureCodedLightRandomize;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

class CodedLightRandomizeDataHandler : FeatureDataHandlerBase
{
    public CodedLightRandomizeDataHandler(FeatureViewModel viewModel)
        : base(viewModel, FeatureSet.CodedLightRandomize)
    {
    }

    #region Properties

    /// <summary>
    /// The cast throws if Model is not a CodedLightRandomizeViewModelData.
    /// </summary>
    private CodedLightRandomizeViewModelData ViewModel
    {
        get
        {
            return (CodedLightRandomizeViewModelData)Model;
        }
    }

    #endregion

    #region Write
    public override void WriteEnabled()
    {
        ExecuteReadWriteFunction(() => ((CodedLightRandomizeScript)Script).QueueEnabledWrite(ViewModel.FeatureEnabled, WriteNode),
            FeatureSet.CodedLightRandomize.Enabled);
    }
    #endregion
    #region Read

    public override void HandleFeatureDataReceived(string featureName)
    {
    }

    #endregion
}
