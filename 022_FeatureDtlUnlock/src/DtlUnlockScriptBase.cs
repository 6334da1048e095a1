/*
 * Base for device-specific scripts that read and write the unlock values on a network node. The
 * constructor registers an empty byte table per value in FeatureData. The queue methods pass read
 * or write work to the base queue under the Values key, leaving device access to subclasses.
 */
using CommLayer;
using FeatureGenerics.Scripts;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using System.Data;
using Utility;

/// <summary>
/// Provides methods to get or configure data on device.
/// </summary>
/// <remarks>
/// Using this class we can get device data in device specific class.
/// </remarks>
internal abstract class DtlUnlockScriptBase : FeatureScript
{
    internal DtlUnlockScriptBase(ICommunicationManager commManager) : base(commManager)
    {
        var unlockCommandTable = new DataTable(FeatureSet.DtlUnlock.UnlockCommand);
        unlockCommandTable.Columns.Add(FeatureSet.DtlUnlock.UnlockCommand, typeof(byte));
        FeatureData.Add(FeatureSet.DtlUnlock.UnlockCommand, unlockCommandTable);

        var lockStatusTable = new DataTable(FeatureSet.DtlUnlock.LockStatus);
        lockStatusTable.Columns.Add(FeatureSet.DtlUnlock.LockStatus, typeof(byte));
        FeatureData.Add(FeatureSet.DtlUnlock.LockStatus, lockStatusTable);
    }

    #region Protected Abstract Methods

    internal void QueueReadNode(NetworkNode node)
    {
        // Clearing both tables first removes rows left from an earlier read before the new read is
        // queued.
        FeatureData[FeatureSet.DtlUnlock.UnlockCommand].Clear();
        FeatureData[FeatureSet.DtlUnlock.LockStatus].Clear();
        QueueAction(() => OnReadNode(node), FeatureSet.DtlUnlock.Values, ReadWriteStatus.READ, node);
    }

    internal void QueueWriteNode(Dictionary<string, byte> values, NetworkNode node)
    {
        // The lambda captures the dictionary itself, so changes made to it before the queued
        // action runs are seen by the write.
        QueueAction(() => OnWriteNode(values, node), FeatureSet.DtlUnlock.Values, ReadWriteStatus.WRITE, node);
    }
    protected abstract
        void OnReadNode(NetworkNode node);

    protected abstract
      void OnWriteNode(Dictionary<string, byte> values, NetworkNode node);
    #endregion
}
