/*
 * Moves the two unlock byte values, unlock command and lock status, between saved feature data,
 * the view models and the device script. Loading fills a clone of the live model. Saving builds a
 * one-column, one-row table per value. Device reads land in the temp model, while writes send only
 * the unlock command.
 */
using FeatureDtlUnlock;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using System.Collections.Generic;
using System.Data;
using Utility;

partial class DtlUnlockDataHandler : IFileDataHandler
{
    #region Public Methods

    public FeatureViewModel SetFeatureData(
        FeatureData data, 
        bool allowLoadingEnabled,
        bool allowLoadingConfiguration
        )
    {
        // Working on a clone leaves the live model untouched if loading fails; the caller gets the
        // clone back.
        var tempModel = (DtlUnlockViewModelData)script_Model.Clone();

        FeatureItemData featureItemData, lockStatusData;
        // Both item keys must be present; otherwise an error is raised and null is returned, so
        // callers must handle a null result.
        if (IsDataValid(data, tempModel) == false)
        {
            InvokeErrorMessage(
                string.Format(
                    FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues,
                    FeatureId),
                null);

            return null;
        }

        if (allowLoadingConfiguration)
        {
            // The two assignments sit between SuspendEvents and ResumeEvents, and that pairing has
            // to stay intact if more values are added.
            tempModel.SuspendEvents();

            featureItemData = data.ItemData[FeatureSet.DtlUnlock.UnlockCommand];
            // Only the first row is read, unboxed as a byte; an empty table or a cell of another
            // type throws here.
            tempModel.UnlockCommandValue.Value = (byte)featureItemData.FeatureData.Rows[0][FeatureSet.DtlUnlock.UnlockCommand];

            lockStatusData = data.ItemData[FeatureSet.DtlUnlock.LockStatus];
            tempModel.LockStatusValue.Value = (byte)lockStatusData.FeatureData.Rows[0][FeatureSet.DtlUnlock.LockStatus];
            
            tempModel.ResumeEvents();
        }

        // Validation runs whether or not configuration was loaded.
        tempModel.Validate();

        return tempModel;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        var featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        // An invalid model still yields a FeatureData carrying id, extension and version but no
        // items, alongside the error message.
        if (script_Model.IsValid == false)
        {
            InvokeErrorMessage(
                string.Format(
                    FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid,
                    FeatureId),
                null);

            return featureData;
        }

        // With allowSaving false, the result carries only the header fields and no item tables.
        if (allowSaving)
        {
            // Each value goes into a table named after its item, with one byte column of the same
            // name and one row, which is the shape SetFeatureData reads back through Rows[0].
            var unlockCommandTable = new DataTable(FeatureSet.DtlUnlock.UnlockCommand);
            unlockCommandTable.Columns.Add(FeatureSet.DtlUnlock.UnlockCommand, typeof(byte));
            unlockCommandTable.Rows.Add(script_Model.UnlockCommandValue.Value);
            var unlockCommandData = new FeatureItemData { ItemName = FeatureSet.DtlUnlock.UnlockCommand, FeatureData = unlockCommandTable };

            var lockStatusTable = new DataTable(FeatureSet.DtlUnlock.LockStatus);
            lockStatusTable.Columns.Add(FeatureSet.DtlUnlock.LockStatus, typeof(byte));
            lockStatusTable.Rows.Add(script_Model.LockStatusValue.Value);
            var lockStatusData = new FeatureItemData { ItemName = FeatureSet.DtlUnlock.LockStatus, FeatureData = lockStatusTable };

            featureData.ItemData.Add(unlockCommandData.ItemName, unlockCommandData);
            featureData.ItemData.Add(lockStatusData.ItemName, lockStatusData);
        }

        return featureData;
    }
    #endregion
    #region Protected Methods

    public override void HandleFeatureDataReceived(string featureName)
    {
        // Only the Values notification is handled, and other names are ignored; received bytes go
        // to the temp model, not the live one.
        if (featureName == FeatureSet.DtlUnlock.Values)
        {
            var receivedData = Script.GetData(FeatureSet.DtlUnlock.UnlockCommand);
            scriptTemp_Model.UnlockCommandValue.Value = receivedData.Rows[0].Field<byte>(FeatureSet.DtlUnlock.UnlockCommand);

            receivedData = Script.GetData(FeatureSet.DtlUnlock.LockStatus);
            scriptTemp_Model.LockStatusValue.Value = receivedData.Rows[0].Field<byte>(FeatureSet.DtlUnlock.LockStatus);

        }
    }

    public override void ReadConfiguration()
    {           
        var script = (DtlUnlockScript)Script;
        // The read is queued under the same Values key that HandleFeatureDataReceived matches.
        ExecuteReadWriteFunction(() => script.QueueReadNode(ReadNode), FeatureSet.DtlUnlock.Values);
    }

    public override void WriteConfiguration()
    {
        var script = (DtlUnlockScript)Script;
        // Only the unlock command is written; lock status is read from the device but never sent.
        var values = new Dictionary<string, byte>
        {
            { FeatureSet.DtlUnlock.UnlockCommand, script_Model.UnlockCommandValue.Value },
        };

        ExecuteReadWriteFunction(() => script.QueueWriteNode(values, WriteNode), FeatureSet.DtlUnlock.Values);
    }

    #endregion
    
}
