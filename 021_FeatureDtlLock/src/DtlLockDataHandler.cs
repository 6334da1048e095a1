/*
 * Moves the feature's single enabled flag between its view model and a FeatureData table keyed by
 * FeatureSet.DtlLock.Enabled, and starts script reads and writes of that flag. SetFeatureData and
 * GetFeatureData convert between the table and the model. The Read and Write overrides send node
 * requests through ExecuteReadWriteFunction. HandleFeatureDataReceived copies values that come
 * back into the temporary model.
 */
using System.Data;
using FeatureDtlLock;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

internal class DtlLockDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public DtlLockDataHandler(FeatureViewModel viewModel)
        : base(viewModel, FeatureSet.DtlLock)
    {
    }

    /// <summary>
    /// Model and TempModel come from the base class; these casts throw if either holds a type other
    /// than DtlLockViewModelData.
    /// </summary>
    private DtlLockViewModelData DtlLockModel => (DtlLockViewModelData)Model;
    private DtlLockViewModelData DtlLockTempModel => (DtlLockViewModelData)TempModel;

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Works on a clone, so DtlLockModel itself is never changed by this method.
        DtlLockViewModelData newViewModel = (DtlLockViewModelData)DtlLockModel.Clone();

        // The flag is loaded only when both permissions are true; if either is false, the clone
        // keeps its current FeatureEnabled and is still validated.
        if (allowLoadingEnabled && allowLoadingConfiguration)
        {
            FeatureItemData itemData;

            // A missing item, a null table or an empty one leaves FeatureEnabled at the cloned value.
            if (data.ItemData.TryGetValue(FeatureSet.DtlLock.Enabled, out itemData) && itemData != null && itemData.FeatureData != null && itemData.FeatureData.Rows.Count > 0)
            {
                bool isEnabled = (bool)itemData.FeatureData.Rows[0][FeatureSet.DtlLock.Enabled];

                // The assignment is wrapped between SuspendEvents and ResumeEvents on the clone,
                // not on the live model.
                newViewModel.SuspendEvents();
                newViewModel.FeatureEnabled = isEnabled;
                newViewModel.ResumeEvents();
            }
        }

        newViewModel.Validate();

        return newViewModel;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // An invalid model reports the error and yields a FeatureData with id, extension and
        // version but no items, whatever allowSaving is.
        if (!DtlLockModel.IsValid)
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId), null);
            return featureData;
        }

        if (allowSaving)
        {
            if (Model.HasEnabled)
            {
                // Example: FeatureEnabled true gives a table and a bool column both named Enabled,
                // with one row holding true, stored under that same name; SetFeatureData reads it
                // back from row 0.
                DataTable dataTable = new DataTable(FeatureSet.DtlLock.Enabled);

                dataTable.Columns.Add(FeatureSet.DtlLock.Enabled, typeof(bool));
                dataTable.Rows.Add(DtlLockModel.FeatureEnabled);

                FeatureItemData enabledData = new FeatureItemData { ItemName = FeatureSet.DtlLock.Enabled, FeatureData = dataTable };

                featureData.ItemData.Add(enabledData.ItemName, enabledData);
            }
        }

        return featureData;
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        switch (featureName)
        {
            case var _ when featureName == FeatureSet.DtlLock.Enabled:
                if (DtlLockTempModel.HasEnabled)
                {
                    // Only the first row of the returned table is read, and the value goes to
                    // TempModel rather than Model.
                    DataTable table = Script.GetData(FeatureSet.DtlLock.Enabled);

                    bool isEnabled = table.Rows[0].Field<bool>(FeatureSet.DtlLock.Enabled);

                    DtlLockTempModel.FeatureEnabled = isEnabled;
                }

                break;
        }
    }

    public override void ReadEnabled()
    {
        // Models without an enabled item skip the request; ReadConfiguration and
        // WriteConfiguration below have no such check.
        if (!Model.HasEnabled)
        {
            return;
        }

        DtlLockScriptBase dtlLockScript = (MemoryBankAccessor)Script;
        ExecuteReadWriteFunction(() =>
        {
            dtlLockScript.RequestProcessNode(ReadNode);
        }, FeatureSet.DtlLock.Enabled);
    }

    public override void WriteEnabled()
    {
        if (!Model.HasEnabled)
        {
            return;
        }

        DtlLockScriptBase dtlLockScript = (MemoryBankAccessor)Script;
        ExecuteReadWriteFunction(() =>
        {
            dtlLockScript.RequestSetLockValue(Model.FeatureEnabled, WriteNode);
        }, FeatureSet.DtlLock.Enabled);
    }

    /// <summary>
    /// Sends the same node read as ReadEnabled, tagged with the Enabled name, without the
    /// HasEnabled check.
    /// </summary>
    public override void ReadConfiguration()
    {
        DtlLockScriptBase script = (MemoryBankAccessor)Script;
        ExecuteReadWriteFunction(() =>
        {
            script.RequestProcessNode(ReadNode);
        }, FeatureSet.DtlLock.Enabled);
    }

    public override void WriteConfiguration()
    {
        DtlLockScriptBase script = (MemoryBankAccessor)Script;
        ExecuteReadWriteFunction(() =>
        {
            // Writes DtlLockModel.FeatureEnabled, the same value that WriteEnabled reads through
            // Model.
            script.RequestSetLockValue(DtlLockModel.FeatureEnabled, WriteNode);
        }, FeatureSet.DtlLock.Enabled);
    }
}
