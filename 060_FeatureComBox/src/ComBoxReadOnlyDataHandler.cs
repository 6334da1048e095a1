/*
 * Connects the ComBox read-only view model to its script. ReadConfiguration queues a device-info
 * read through the script. HandleFeatureDataReceived copies the first row of the script's table
 * into the temporary model. For saving, only a FeatureData carrying the feature id, id extension
 * and version is built, with no field values. An invalid model reports an error but still returns
 * that object.
 */
using System.Data;
using FeatureComBox;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

internal class ComBoxReadOnlyDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    internal ComBoxReadOnlyDataHandler(ComBoxReadOnlyViewModel viewModel) : base(viewModel, FeatureSet.ComBoxReadOnly)
    {
    }

    private ComBoxReadOnlyViewModelData TempData => (ComBoxReadOnlyViewModelData) base.TempModel;

    private ComBoxReadOnlyViewModelData ModelData => (ComBoxReadOnlyViewModelData) base.Model;

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // The passed data and both flags are ignored. Loading returns a clone of the current
        // model.
        return (ComBoxReadOnlyViewModelData) ModelData.Clone();
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        var ds = new FeatureData(FeatureId, base.Model.FeatureIdExtension, base.Model.FeatureVersion);
        if (base.Model.IsValid)
        {
            return ds;
        }

        // The error is only reported. The same FeatureData is returned as on the valid path.
        InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId), null);
        return ds;
    }

    public bool IsDataValidForSaving()
    {
        return base.Model.IsValid;
    }

    public override void ReadConfiguration()
    {
        var comBoxReadOnlyScript = (ComBoxReadOnlyScriptBase) Script;

        void InvokeReadNode()
        {
            // Wrapping the call lets ExecuteReadWriteFunction decide when the queueing happens.
            comBoxReadOnlyScript.QueueDeviceInfoRead(ReadNode);
        }

        ExecuteReadWriteFunction(InvokeReadNode, FeatureSet.ComBoxReadOnly.DeviceInfo);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        var data = base.Script.GetData(featureName);
        // QueueDeviceInfoRead clears the table when each read is queued, so row 0 is the first row
        // added since the latest queued read.
        TempData.SwVersion.Value = (string) data.Rows[0][FeatureSet.ComBoxReadOnly.SwVersion];
        TempData.CtcId.Value = (string) data.Rows[0][FeatureSet.ComBoxReadOnly.CtcId];
        TempData.ModemHwSwVersion.Value = (string) data.Rows[0][FeatureSet.ComBoxReadOnly.ModemHwSwVersion];
        TempData.CommercialDesignationLlc.Value = (string) data.Rows[0][FeatureSet.ComBoxReadOnly.CommercialDesignationLlc];
        TempData.CommercialDesignation10Nc.Value = (string) data.Rows[0][FeatureSet.ComBoxReadOnly.CommercialDesignation10Nc];
    }
}
