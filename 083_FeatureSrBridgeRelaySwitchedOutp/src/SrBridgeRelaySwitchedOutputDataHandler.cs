/*
 * Moves the one-byte relay behavior between the view model, saved feature data and the device.
 * GetFeatureData and SetFeatureData convert the value to and from a one-row DataTable stored under
 * the RelayBehavior item name. ReadConfiguration and WriteConfiguration queue the script's read or
 * write, and HandleFeatureDataReceived copies the byte that was read into the temporary model.
 */
using System.Data;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureSrBridgeRelaySwitchedOutput;
using Utility;

internal class SrBridgeRelaySwitchedOutputDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public SrBridgeRelaySwitchedOutputDataHandler(FeatureViewModel viewModel)
        : base(viewModel, FeatureSet.SrBridgeRelaySwitchedOutput)
    {
    }

    private SrBridgeRelaySwitchedOutputViewModelData ViewModelData
    {
        get { return (SrBridgeRelaySwitchedOutputViewModelData)Model; }
    }

    private SrBridgeRelaySwitchedOutputViewModelData TempViewModelData
    {
        get { return (SrBridgeRelaySwitchedOutputViewModelData)TempModel; }
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        // An invalid model reports an error and returns a FeatureData with no items.
        if (!ViewModelData.IsValid)
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId), null);
            return featureData;
        }

        // Without allowSaving, only the id, extension and version are stored.
        if (allowSaving)
        {
            DataTable relayBehavior = new DataTable(FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior);
            relayBehavior.Columns.Add(FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior, typeof(byte));
            relayBehavior.Rows.Add(new object[] { ViewModelData.RelayBehavior.Value });

            FeatureItemData itemData = new FeatureItemData
            {
                ItemName = FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior,
                FeatureData = relayBehavior
            };
            featureData.ItemData.Add(itemData.ItemName, itemData);
        }

        return featureData;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Data lacking the RelayBehavior item is rejected with an error and a null result.
        if (!data.ItemData.ContainsKey(FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
            return null;
        }

        // The loaded value goes into a clone rather than into Model, and without
        // allowLoadingConfiguration the clone keeps the current value but is still validated and
        // returned.
        SrBridgeRelaySwitchedOutputViewModelData viewModel = (SrBridgeRelaySwitchedOutputViewModelData)ViewModelData.Clone();
        if (allowLoadingConfiguration)
        {
            FeatureItemData itemData = data.ItemData[FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior];
            // Only the first row is read, and the cast expects that cell to hold a boxed byte.
            viewModel.RelayBehavior.Value = (byte)itemData.FeatureData.Rows[0][FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior];
        }

        viewModel.Validate();
        return viewModel;
    }

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public override void ReadConfiguration()
    {
        SrBridgeRelaySwitchedOutputScriptBase script = (SrBridgeRelaySwitchedOutputScriptBase)Script;
        // The read is queued under the RelayBehavior name, and HandleFeatureDataReceived picks up
        // its result when it is called with that name.
        ExecuteReadWriteFunction(() => script.QueueRead(ReadNode), FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior);
    }

    public override void WriteConfiguration()
    {
        SrBridgeRelaySwitchedOutputScriptBase script = (SrBridgeRelaySwitchedOutputScriptBase)Script;
        // The model's byte is wrapped in a one-element array, the form that QueueWrite hands to
        // the script's write.
        byte[] data = new byte[] { ViewModelData.RelayBehavior.Value };
        ExecuteReadWriteFunction(() => script.QueueWrite(data, WriteNode), FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // Only the RelayBehavior name is handled, and the byte in the script table's first row
        // goes to TempModel, not Model.
        if (featureName == FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior)
        {
            DataTable table = Script.GetData(featureName);
            TempViewModelData.RelayBehavior.Value = (byte)table.Rows[0][FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior];
        }
    }
}
