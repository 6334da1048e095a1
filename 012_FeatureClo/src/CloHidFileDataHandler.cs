/*
 * Converts the CLO/HID feature's enabled flag between the view model and file-format FeatureData,
 * and drives reads and writes of that flag on network nodes through the feature script.
 * GetFeatureData packs the flag into a table with one bool column and one row, keyed by the
 * Enabled name. SetFeatureData reads that table back into a clone of the model, so the live model
 * is not changed. The public read and write entry points pass private helpers to
 * ExecuteReadWriteFunction, and those helpers queue work on the CloHidScript.
 * HandleFeatureDataReceived then copies the script's read result into the temp model.
 */
using FeatureClo;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using System.Data;
using Utility;

internal class CloHidFileDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    private CloHidViewModelData CloHidModel => (CloHidViewModelData)base.Model;
    private CloHidViewModelData CloHidTempModel => (CloHidViewModelData)base.TempModel;

    public CloHidFileDataHandler(CloHidViewModel model) : base(model, Utility.FeatureSet.CloHid)
    {
    }

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        var featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // An invalid model still returns a FeatureData, but one with no item data, after the error
        // message is raised.
        if (!Model.IsValid)
        {
            var message = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            const string details = null;
            InvokeErrorMessage(message, details);

            return featureData;
        }

        var header = FeatureSet.CloHid.Enabled;

        // CLO/HID content.
        var dataTable = new DataTable();
        dataTable.Columns.Add(header, typeof(bool));

        // Only one row is written; SetFeatureData and HandleFeatureDataReceived read row 0 of this
        // column.
        dataTable.Rows.Add(Model.FeatureEnabled);

        var itemData = new FeatureItemData() { ItemName = header, FeatureData = dataTable };

        featureData.ItemData.Add(itemData.ItemName, itemData);

        return featureData;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        var header = FeatureSet.CloHid.Enabled;

        if (!data.ItemData.ContainsKey(header))
        {
            var message = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            const string details = null;
            InvokeErrorMessage(message, details);

            return null;
        }

        // When allowLoadingEnabled is false, the clone keeps the current enabled value and is only
        // validated.
        var tempModel = (CloHidViewModelData)CloHidModel.Clone();


        // CLO/HID content.
        {
            var itemData = data.ItemData[header];
            if (allowLoadingEnabled)
            {
                tempModel.FeatureEnabled = (bool)itemData.FeatureData.Rows[0][FeatureSet.CloHid.Enabled];
            }
        }

        tempModel.Validate();

        return tempModel;
    }

    public override void ReadEnabled()
    {
        ExecuteReadWriteFunction(ReadEnabledInternal, FeatureSet.CloHid.Enabled);
    }

    public override void WriteConfiguration()
    {
        // A reset is queued only when the model's Reset flag is true; otherwise this writes
        // nothing.
        if (CloHidModel.Reset.Value)
        {
            ExecuteReadWriteFunction(ResetEnabledInternal, FeatureSet.CloHid.ResetEnabled);
        }
    }

    public override void WriteEnabled()
    {
        ExecuteReadWriteFunction(WriteEnabledInternal, FeatureSet.CloHid.Enabled);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        var readable = FeatureSet.CloHid.Enabled;

        if (featureName == readable)
        {
            var data = Script.GetData(featureName);

            // Store the values.
            CloHidTempModel.FeatureEnabled = (bool)data.Rows[0][FeatureSet.CloHid.Enabled];
            // After a read, Reset is cleared in the temp model, so a reset still pending there is
            // dropped.
            CloHidTempModel.Reset.Value = false;
        }
    }

    private void ReadEnabledInternal()
    {
        ((CloHidScript)Script).QueueEnabledRead(ReadNode);
    }

    private void ResetEnabledInternal()
    {
        ((CloHidScript)Script).QueueResetWrite(CloHidModel.Reset.Value, WriteNode);
    }

    private void WriteEnabledInternal()
    {
        ((CloHidScript)Script).QueueEnabledWrite(Model.FeatureEnabled, WriteNode);
    }
}
