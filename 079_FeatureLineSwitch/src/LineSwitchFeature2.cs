/*
 * Reads and writes three level-two line-switch settings (an enabled flag, a delay time and a
 * value) on a network node, each kept in its own single-column DataTable in the inherited
 * FeatureData. The Refresh and Set methods do not talk to the device themselves: each wraps a
 * Begin operation in a local function and passes it to QueueAction with the feature key and
 * read/write status. Reads use ReadMemoryBank on bank 0x0000, and a callback appends the decoded
 * value as a new row. Writes are wrapped in unlock and lock calls on that bank.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using System;
using System.Data;
using Utility;

internal class LineSwitchFeature2 :
  FadeSwitchController
{
    #region Constructor
    /// <summary>
    /// Each table and its only column are named with the same feature key used in FeatureData, so
    /// the read callbacks can find the table by key and add one-value rows to it.
    /// </summary>
    internal LineSwitchFeature2(ICommunicationManager commManager) : base(commManager)
    {
        #region Add table for data
        DataTable TableLevelTwoSecondDelayTime = new DataTable(FeatureSet.LineSwitch.LevelTwoDelayTime);
        DataTable TableLevelTwoEnabled = new DataTable(FeatureSet.LineSwitch.LevelTwoEnabled);
        DataTable TableLevelTwoValue = new DataTable(FeatureSet.LineSwitch.LevelTwoValue);

        TableLevelTwoSecondDelayTime.Columns.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, typeof(int));
        TableLevelTwoEnabled.Columns.Add(FeatureSet.LineSwitch.LevelTwoEnabled, typeof(bool));
        TableLevelTwoValue.Columns.Add(FeatureSet.LineSwitch.LevelTwoValue, typeof(int));
        #endregion

        #region Add data table to features
        base.FeatureData.Add(FeatureSet.LineSwitch.LevelTwoEnabled, TableLevelTwoEnabled);
        base.FeatureData.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, TableLevelTwoSecondDelayTime);
        base.FeatureData.Add(FeatureSet.LineSwitch.LevelTwoValue, TableLevelTwoValue);
        #endregion
    }
    #endregion

    #region Feature Methods
    internal void RefreshEnabled(NetworkNode node)
    {
        void Action() => BeginReadLevelTwoEnabled(node);
        // The table is cleared before the read is queued, so it holds no stale row until
        // EndReadLevelTwoEnabled adds the fresh one.
        base.FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
        QueueAction(Action, FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.Read, node);
    }

    internal void SetEnabled(bool enabled, NetworkNode node)
    {
        void Action() => BeginWriteLevelTwoEnabled(enabled, node);
        // Unlike SetDelayTime and SetValue, this write also empties its table, so the enabled
        // state stays unknown until the next refresh.
        base.FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
        QueueAction(Action, FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.Write, node);
    }

    internal void RefreshDelayTime(NetworkNode node)
    {
        void Action() => BeginReadLevelTwoDelayTime(node);
        base.FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Clear();

        QueueAction(Action, FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.Read, node);
    }

    internal void SetDelayTime(int levelTwoDelayTime, NetworkNode node)
    {
        void Action() => BeginWriteLevelTwoDelayTime(levelTwoDelayTime, node);
        QueueAction(Action, FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.Write, node);
    }

    internal void RefreshValue(NetworkNode node)
    {
        void Action() => BeginReadLevelTwoValue(node);
        base.FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Clear();

        QueueAction(Action, FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.Read, node);
    }

    internal void SetValue(int levelTwo, NetworkNode node)
    {
        void Action() => BeginWriteLevelTwoValue(levelTwo, node);
        QueueAction(Action, FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.Write, node);
    }
    #endregion

    #region Protocol Operation
    private void BeginReadLevelTwoEnabled(NetworkNode node)
    {
        // Reads one byte at address 0x1B and sends the reply to EndReadLevelTwoEnabled.
        ReadMemoryBank(0x0000, 0x1B, 0x01, new Action<CommunicationMessage>(EndReadLevelTwoEnabled), node);
    }

    private void EndReadLevelTwoEnabled(CommunicationMessage message)
    {
        // Only a first byte equal to Num.One counts as enabled. Any other byte gives false.
        bool featureValue = message.Data[Num.Zero] == Num.One;

        System.Data.DataRowCollection Rows = base.FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Rows;
        Rows.Add(new object[] { featureValue });
    }


    private void BeginWriteLevelTwoEnabled(bool enabled, NetworkNode node)
    {
        byte[] value = { (byte)(enabled ? Num.One : Num.Zero) };
        // The bank is unlocked before the write and locked again after it, and the same order is
        // used for every write in this class.
        UnlockMemoryBank(0x0000, node);
        WriteMemoryBank(0x0000, 0x1B, value, node);
        LockMemoryBank(0x0000, node);
    }

    private void BeginWriteLevelTwoDelayTime(int secondDelayTime, NetworkNode node)
    {
        byte[] valueToWrite = new byte[Num.Three];

        UnlockMemoryBank(0x0000, node);

        // The value is split into 7-bit groups, with the low group at Num.Zero and the next group
        // at Num.One. The third byte stays zero. For example, 300 gives 44 and 2. Bits above the
        // fourteenth are dropped.
        valueToWrite[Num.One] = (byte)(secondDelayTime >> 7 & 0x7F);
        valueToWrite[Num.Zero] = (byte)(secondDelayTime & 0x7F);

        WriteMemoryBank(0x0000, 0x1C, valueToWrite, node);

        LockMemoryBank(0x0000, node);
    }

    private void BeginWriteLevelTwoValue(int levelTwoValue, NetworkNode node)
    {
        byte[] valueToWrite = new byte[Num.Three];

        valueToWrite[Num.One] = (byte)(levelTwoValue >> 7 & 0x7F);
        valueToWrite[Num.Zero] = (byte)(levelTwoValue & 0x7F);

        UnlockMemoryBank(0x0000, node);

        WriteMemoryBank(0x0000, 0x1D, valueToWrite, node);

        LockMemoryBank(0x0000, node);
    }

    private void BeginReadLevelTwoDelayTime(NetworkNode node)
    {
        // Delay time and value both end in EndMemoryBankRead, which uses the reply's address to
        // pick the table.
        ReadMemoryBank(0x0000, 0x1C, 0x03, new Action<CommunicationMessage>(EndMemoryBankRead), node);
    }

    private void BeginReadLevelTwoValue(NetworkNode node)
    {
        ReadMemoryBank(0x0000, 0x1D, 0x03, new Action<CommunicationMessage>(EndMemoryBankRead), node);
    }

    private void EndMemoryBankRead(CommunicationMessage message)
    {
        int featureValue;

        if (message.Addr == 0x1C)
        {
            // This reverses the 7-bit split: bytes 44 and 2 give (2 << 7) + 44 = 300. The third
            // byte that was read is ignored.
            featureValue = (message.Data[1] << 7) + message.Data[0];

            System.Data.DataRowCollection Rows = base.FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Rows;
            Rows.Add(new object[] { featureValue });
        }
        // A reply from any address other than 0x1C or 0x1D adds no row.
        if (message.Addr == 0x1D)
        {
            featureValue = (message.Data[1] << 7) + message.Data[0];

            System.Data.DataRowCollection Rows = base.FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Rows;
            Rows.Add(new object[] { featureValue });
        }
    }
    #endregion
}
