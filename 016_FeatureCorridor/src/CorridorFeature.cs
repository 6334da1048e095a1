/*
 * Exposes a corridor feature on a network node as single-byte registers in one memory bank,
 * reading and writing an enabled flag and writing lighting parameters. RefreshFeature and
 * SetFeatureEnabled empty the Enabled table and queue the read or write through the base class's
 * QueueAction. A read reports back through OnReadComplete, which appends the result as one row to
 * that table. Every write locks the bank, writes one byte at its offset, then unlocks it.
 */
using System;
using System.Data;
using static Utility.FeatureSet;
using NetworkLayout;
using CommLayer;
using CommLayerInterface;

internal class CorridorFeature : CorridorLightingController
{
    // Addresses
    private const ushort FEATURE_MB = 0x6406;
    /// <summary>
    /// Offsets inside FEATURE_MB, each holding one byte.
    /// </summary>
    private const byte NORMAL_LEVEL_ADDR = 4;
    private const byte BACKGROUND_LEVEL_ADDR = 5;
    private const byte FADE_TIME_INDEX_ADDR = 6;
    private const byte PROLONG_TIME_ADDR = 7;
    private const byte ACTIVATION_TIME_ADDR = 8;
    private const byte FADE_DELAY_TIME_ADDR = 9;
    private const byte ENABLED_ADDR = 10;


    /// <summary>
    /// The new modifier hides the base class's FEATURE_NAME with this class's own value.
    /// </summary>
    internal new const string FEATURE_NAME = nameof(CorridorFeature);

    /// <summary>
    /// Versions of the corridor feature data.
    /// </summary>
    internal static class DataVersions
    {
        internal const int VERSION_1 = 1;
        internal const int VERSION_2 = 2;
        internal const int VERSION_3 = 3;
        internal const int VERSION_4 = 4;
    }

    public CorridorFeature(ICommunicationManager commManager) : base(commManager)
    {
        // The table, its single bool column and its FeatureData key all use the
        // CorridorMode.Enabled name.
        DataTable enabledTable = new DataTable(CorridorMode.Enabled);
        enabledTable.Columns.Add(CorridorMode.Enabled, typeof(bool));

        FeatureData.Add(CorridorMode.Enabled, enabledTable);
    }

    internal void RefreshFeature(NetworkNode node)
    {
        // AppendEnabledRow only adds rows, so clearing first keeps the table from holding stale
        // values next to the new result.
        FeatureData[CorridorMode.Enabled].Clear();
        // The lambda defers the read until the queue runs it, and the action is tagged as reading
        // the Current status.
        QueueAction(() => ReadFeatureMemory(node), CorridorMode.Enabled, ReadWriteStatus.Current, node);
    }

    internal void SetFeatureEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[CorridorMode.Enabled].Clear();
        // The write is tagged Intended rather than Current, and the table stays empty until a
        // later refresh.
        QueueAction(() => WriteFeatureMemory(enabled, node), CorridorMode.Enabled, ReadWriteStatus.Intended, node);
    }

    protected void ReadFeatureMemory(NetworkNode node)
    {
        // The single byte read at ENABLED_ADDR is delivered to OnReadComplete rather than returned
        // here.
        ReadMemoryBank(FEATURE_MB, ENABLED_ADDR, 1, OnReadComplete, node);
    }

    protected void WriteFeatureMemory(bool enabled, NetworkNode node)
    {
        // Maps true to 1 and false to 0, matching the == 1 test in OnReadComplete.
        byte enabledByte = Convert.ToByte(enabled? 1 : 0);

        // Enter into fonfiguraiton mode
        LockMemoryBank(FEATURE_MB, node);

        // Set new values
        WriteMemoryBank(FEATURE_MB, ENABLED_ADDR, new byte[] { enabledByte }, node);

        // Enable the board
        UnlockMemoryBank(FEATURE_MB, node);

    }





    /// <summary>
    /// The cast keeps only the low eight bits, so 300 is written as 44.
    /// </summary>
    protected override void WriteFadeDelayTime(int fadeDelayTime, NetworkNode node)
    {

        // Enter into fonfiguraiton mode
        LockMemoryBank(FEATURE_MB, node);

        // Set new values
        WriteMemoryBank(FEATURE_MB, FADE_DELAY_TIME_ADDR, new byte[] { (byte)fadeDelayTime }, node);

        // Enable the board
        UnlockMemoryBank(FEATURE_MB, node);
    }

    /// <summary>
    /// Like the other writes, this one locks, writes, then unlocks.
    /// </summary>
    protected override void ApplyNormalLevel(int normalLevel, NetworkNode node)
    {
        // Enter into fonfiguraiton mode
        LockMemoryBank(FEATURE_MB, node);

        // Set new values
        WriteMemoryBank(FEATURE_MB, NORMAL_LEVEL_ADDR, new byte[] { (byte)normalLevel }, node);

        // Enable the board
        UnlockMemoryBank(FEATURE_MB, node);

    }

    protected override void ApplyBackgroundLevel(int backgroundLevel, NetworkNode node)
    {
        // Enter into fonfiguraiton mode
        LockMemoryBank(FEATURE_MB, node);

        // Set new values
        WriteMemoryBank(FEATURE_MB, BACKGROUND_LEVEL_ADDR, new byte[] { (byte)backgroundLevel }, node);

        // Enable the board
        UnlockMemoryBank(FEATURE_MB, node);
    }

    protected override void ApplyFadeTime(int fadeTime, NetworkNode node)
    {
        // Enter into fonfiguraiton mode
        LockMemoryBank(FEATURE_MB, node);

        // Set new values
        WriteMemoryBank(FEATURE_MB, FADE_TIME_INDEX_ADDR, new byte[] { (byte)fadeTime }, node);

        // Enable the board
        UnlockMemoryBank(FEATURE_MB, node);
    }

    protected override void ApplyProlongTime(int prolongTime, NetworkNode node)
    {
        // Enter into fonfiguraiton mode
        LockMemoryBank(FEATURE_MB, node);

        // Set new values
        WriteMemoryBank(FEATURE_MB, PROLONG_TIME_ADDR, new byte[] { (byte)prolongTime }, node);

        // Enable the board
        UnlockMemoryBank(FEATURE_MB, node);
    }

    protected override void ApplyActivationTime(int activationTime, NetworkNode node)
    {
        // Enter into fonfiguraiton mode
        LockMemoryBank(FEATURE_MB, node);

        // Set new values
        WriteMemoryBank(FEATURE_MB, ACTIVATION_TIME_ADDR, new byte[] { (byte)activationTime }, node);

        // Enable the board
        UnlockMemoryBank(FEATURE_MB, node);
    }

    protected void OnReadComplete(CommunicationMessage message)
    {
        // Callbacks for any other bank or address are ignored, and only a stored value of exactly
        // 1 counts as enabled.
        if (message.DC == FEATURE_MB && message.Addr == ENABLED_ADDR)
            AppendEnabledRow(message.Data[0] == 1);
    }

    /// <summary>
    /// Adds a row without removing existing ones, so callers clear the table first.
    /// </summary>
    protected void AppendEnabledRow(bool enabled)
    {
        DataRowCollection rows = FeatureData[CorridorMode.Enabled].Rows;

        rows.Add(new object[] { enabled });
    }


}
