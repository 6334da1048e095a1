/*
 * Reads and writes one on/off setting in a memory bank of a network node, and shows the read-back
 * as a one-column boolean table in FeatureData. Both public calls clear that table and then queue
 * a node action. ProcessFeatureSetting adds one row for each reply.
 */
using CommLayer;
using FeatureGenerics;
using System.Data;
using NetworkLayout;
using CommLayerInterface;

/// <summary>
/// Derives from ResistanceFeature, so the resistance table is registered first and both tables
/// share FeatureData under separate keys.
/// </summary>
class EnabledFeature : ResistanceFeature
{
    #region Construction

    internal EnabledFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable enabledTable = new DataTable(Utility.FeatureSet.MtpIndoor.FeatureId);
        enabledTable.Columns.Add(Utility.FeatureSet.MtpIndoor.Enabled, typeof(bool));

        FeatureData.Add(Utility.FeatureSet.MtpIndoor.Enabled, enabledTable);
    }

    #endregion
    #region Protocol

    /// <summary>
    /// Clearing first means that, after the read, the table holds only the row from this reply and
    /// nothing left over from an earlier request or write.
    /// </summary>
    internal void RequestEnabled(NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.MtpIndoor.Enabled].Rows.Clear();

        QueueAction(() => GetEnabledFromNode(node), Utility.FeatureSet.MtpIndoor.Enabled, (ReadWriteStatus)ConstantTable.FromCode(3), node);
    }

    internal void SetEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.MtpIndoor.Enabled].Rows.Clear();

        QueueAction(() => SetEnabledToNode(enabled, node), Utility.FeatureSet.MtpIndoor.Enabled, (ReadWriteStatus)ConstantTable.FromCode(1), node);
    }

    private void GetEnabledFromNode(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.FromCode(31), (byte)ConstantTable.FromCode(35), (byte)ConstantTable.FromCode(0), ProcessFeatureSetting, node);
    }

    private void SetEnabledToNode(bool enabled, NetworkNode node)
    {
        byte[] enabledData = new byte[]
        {
            (byte)(enabled ? ConstantTable.FromCode(0) : ConstantTable.FromCode(2))
        };

        // The one-byte write is bracketed by an unlock and a relock of the same bank. True writes
        // the code-0 constant and false writes the code-2 constant.
        UnlockMemoryBank((ushort)ConstantTable.FromCode(31), node);

        WriteMemoryBank((ushort)ConstantTable.FromCode(31), (byte)ConstantTable.FromCode(35), enabledData, node);

        LockMemoryBank((ushort)ConstantTable.FromCode(31), node);
    }

    #endregion
    #region Handlers

    private void ProcessFeatureSetting(CommunicationMessage message)
    {
        // Compares with the same code-0 constant that SetEnabledToNode writes for true, so a
        // written value reads back the same; any other byte counts as disabled.
        bool enabled = message.Data[ConstantTable.FromCode(2)] == ConstantTable.FromCode(0);
        
        DataRowCollection rows = FeatureData[Utility.FeatureSet.MtpIndoor.Enabled].Rows;
        rows.Add(new object[]
        {
            enabled
        });
    }
    #endregion
}
