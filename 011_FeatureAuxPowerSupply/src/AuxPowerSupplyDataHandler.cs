/*
 * Moves the single aux supply voltage byte between the feature model, a saved feature-data table
 * and the device. SetFeatureData and GetFeatureData convert to and from a one-column, one-row
 * table keyed by the voltage name. ReadConfiguration and WriteConfiguration queue work on the
 * feature script. HandleFeatureDataReceived copies the script's reply into TempModel rather than
 * Model.
 */
using FeatureAuxPowerSupply;
using NetworkLayout;
using System;
using System.Data;
using Utility;
using static FeatureGenerics.FeatureGenericStrings;
using DataHandler = FeatureGenerics.DataHandler;
using ViewModel = FeatureGenerics.ViewModel;

class AuxPowerSupplyDataHandler : DataHandler.FeatureDataHandlerBase, DataHandler.IFileDataHandler
{
    public AuxPowerSupplyDataHandler(ViewModel.FeatureViewModel viewModel)
        : base(viewModel, FeatureSet.AuxPowerSupply) { }

    #region Properties

    private AuxPowerSupplyViewModelData Model => (AuxPowerSupplyViewModelData)base.Model;

    private AuxPowerSupplyViewModelData TempModel => (AuxPowerSupplyViewModelData)base.TempModel;

    #endregion Properties

    #region Methods

    public bool IsDataValidForSaving() => Model.IsValid;

    public ViewModel.FeatureViewModel SetFeatureData(DataHandler.FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        DataHandler.FeatureItemData itemData;
        // Loading works on a clone, so Model stays unchanged. The caller gets the updated copy,
        // which is validated even when configuration loading is not allowed.
        var tmpObj = (AuxPowerSupplyViewModelData)Model.Clone();

        if (allowLoadingConfiguration)
        {
            tmpObj.SuspendEvents();

            itemData = data.ItemData[FeatureSet.AuxPowerSupply.AuxSupplyVoltage];
            // Only the first row is read. An empty table throws, and the unboxing cast throws
            // unless the stored value is a byte.
            tmpObj.AuxSupplyVoltage.Value = (byte)itemData.FeatureData.Rows[0][FeatureSet.AuxPowerSupply.AuxSupplyVoltage];

            tmpObj.ResumeEvents();
        }

        tmpObj.Validate();
        return tmpObj;
    }

    public DataHandler.FeatureData GetFeatureData(bool allowSaving)
    {
        DataHandler.FeatureItemData itemData;
        DataTable dataTable;
        var featureData = new DataHandler.FeatureData(base.FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // An invalid model reports an error and returns a FeatureData with no items. A valid model
        // with allowSaving false also returns it empty.
        if (Model.IsValid)
        {
            if (allowSaving)
            {
                dataTable = new DataTable(FeatureSet.AuxPowerSupply.AuxSupplyVoltage);
                dataTable.Columns.Add(FeatureSet.AuxPowerSupply.AuxSupplyVoltage, typeof(byte));
                dataTable.Rows.Add(Model.AuxSupplyVoltage.Value);

                itemData = new DataHandler.FeatureItemData
                {
                    ItemName = FeatureSet.AuxPowerSupply.AuxSupplyVoltage,
                    FeatureData = dataTable,
                };
           
                featureData.ItemData.Add(itemData.ItemName, itemData);
            }
        }
        else
        {
            var message = string.Format(
                DataHandler_Error_FeatureDataIsInvalid, base.FeatureId);

            base.InvokeErrorMessage(message, null);
        }
        return featureData;
    }
    #endregion Methods

    #region DataHandlerBase

    public override void ReadConfiguration()
    {
        // The node is copied to a local, so the queued action uses the node current at this call.
        NetworkNode node = ReadNode;
        var script = (AuxPowerSupplyScript)base.Script;
        base.ExecuteReadWriteFunction(new Action(() => script.QueueReadNode(node)),
            FeatureSet.AuxPowerSupply.Values);
    }

    public override void WriteConfiguration()
    {
        NetworkNode node = WriteNode;
        byte[] values = new byte[1];
        var script = (AuxPowerSupplyScript)base.Script;
        // The voltage is copied into the array now, so a later change to Model does not alter what
        // the queued write sends.
        values[0] = Model.AuxSupplyVoltage.Value;

        base.ExecuteReadWriteFunction(new Action(() => script.QueueWriteNode(values, node)),
            FeatureSet.AuxPowerSupply.Values);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        if (featureName == FeatureSet.AuxPowerSupply.Values)
        {
            var AuxPowerSupplydtatable = base.Script.GetData(FeatureSet.AuxPowerSupply.AuxSupplyVoltage);
            // Reads row 0 of the script's table, which QueueReadNode cleared before the read. The
            // value lands in TempModel, not Model.
            TempModel.AuxSupplyVoltage.Value = AuxPowerSupplydtatable.Rows[0].Field<byte>(FeatureSet.AuxPowerSupply.AuxSupplyVoltage);
        }
    }

    #endregion DataHandlerBase
}
