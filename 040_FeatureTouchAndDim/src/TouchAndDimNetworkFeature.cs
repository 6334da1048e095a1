/*
 * Exposes two settings from a node's ProductInfo memory bank as single-column DataTables in
 * FeatureData: a one-byte enabled flag and a two-byte power-on CCT value. Each Request or Queue
 * method clears the matching table and queues a read or write action for the node. Reads pass a
 * handler that decodes the returned bytes and adds one row. Writes unlock the bank, write the
 * bytes, then lock it again.
 */
#region Using Directives


using CommLayer;
using System;
using System.Data;
using Utility;
using NetworkLayout;
using static Utility.FeatureSet;
using CommLayerInterface;

#endregion

/// <summary>
/// This implements the network class for TouchAndDim Feature
/// </summary>
internal class TouchAndDimNetworkFeature : TouchAndDimFeature
{
    #region Constants

    /// <summary>
    /// The two-byte power-on CCT value occupies offsets 7 and 8, just before the flag byte at
    /// offset 9.
    /// </summary>
    private const byte POWER_ON_CC_SETTING = 7;

    private const byte TW_ENABLED_ADDR = 9;

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public TouchAndDimNetworkFeature(ICommunicationManager commManager) : base(commManager)
    {
        // Create a data table for the PowerOnCCT data
        var touchAndDim = new DataTable(FeatureSet.TouchAndDim.PowerOnCCT);

        // Create a data table for the TWEnabled data
        var touchAndDimState = new DataTable(FeatureSet.TouchAndDim.TWEnabled);

        #region DataTableColumns

        // Each table has a single column named like the table, and the row adders below supply
        // exactly one value to match it.
        touchAndDimState.Columns.Add(FeatureSet.TouchAndDim.TWEnabled, typeof (bool));

        touchAndDim.Columns.Add(FeatureSet.TouchAndDim.PowerOnCCT, typeof(int));

        #endregion

        #region AddingDataTablesToGenericListOfTables

        // These keys are how the request, queue and row-adding methods find their tables.
        FeatureData.Add(FeatureSet.TouchAndDim.TWEnabled, touchAndDimState);

        FeatureData.Add(FeatureSet.TouchAndDim.PowerOnCCT, touchAndDim);

        #endregion
    }

    #endregion

    #region Methods

    internal void RequestTwEnabled(NetworkNode node)
    {
        // Clearing first means the table holds only the row from this read once its handler runs,
        // not a stale value.
        FeatureData[FeatureSet.TouchAndDim.TWEnabled].Clear();

        QueueAction(() => ReadTwEnabled(node), FeatureSet.TouchAndDim.TWEnabled, ReadWriteStatus.Read, node);
    }

    internal void QueueTwEnabledWrite(bool enabled, NetworkNode node)
    {
        // A write also empties the table, so the new value has to be read back before it shows up.
        FeatureData[FeatureSet.TouchAndDim.TWEnabled].Clear();

        QueueAction(() => WriteTwEnabled(enabled, node), FeatureSet.TouchAndDim.TWEnabled, ReadWriteStatus.Write, node);
    }

    internal void RequestPowerOnCct(NetworkNode node)
    {
        FeatureData[FeatureSet.TouchAndDim.PowerOnCCT].Clear();

        QueueAction(() => ReadPowerOnCct(node), FeatureSet.TouchAndDim.PowerOnCCT, ReadWriteStatus.Read, node);
    }

    internal void QueuePowerOnCctWrite(int value, NetworkNode node)
    {
        FeatureData[FeatureSet.TouchAndDim.PowerOnCCT].Clear();

        // In an unchecked context, ints outside 0 to 65535 wrap; for example, 70000 becomes 4464.
        QueueAction(() => WritePowerOnCct((ushort)value, node), FeatureSet.TouchAndDim.PowerOnCCT, ReadWriteStatus.Write, node);
    }

    #endregion

    #region ProtectedandPrivateMethods

    #region ReadTwEnabled

    protected void ReadTwEnabled(NetworkNode node)
    {
        ReadMemoryBank(MemBanks.ProductInfo, TW_ENABLED_ADDR, 1, HandleTwEnabledRead, node);
    }

    #endregion


    #region WriteTwEnabled

    protected void WriteTwEnabled(bool enabled, NetworkNode node)
    {
        // The write sits between unlock and lock so the bank is left locked afterwards.
        UnlockMemoryBank(MemBanks.ProductInfo, node);

        WriteMemoryBank(MemBanks.ProductInfo, TW_ENABLED_ADDR, new byte[1] { Convert.ToByte(enabled) }, node);

        LockMemoryBank(MemBanks.ProductInfo, node);
    }

    #endregion


    #region HandleTwEnabledRead

    protected void HandleTwEnabledRead(CommunicationMessage message)
    {
        // Any nonzero byte reads as true and only zero reads as false.
        AddTwEnabledRow(Convert.ToBoolean(message.Data[0]));
    }

    #endregion


    #region AddTwEnabledRow

    protected void AddTwEnabledRow(bool enabled)
    {
        FeatureData[FeatureSet.TouchAndDim.TWEnabled].Rows.Add(new object[1]{enabled});
    }

    #endregion

    #region ReadPowerOnCct


    protected void ReadPowerOnCct(NetworkNode node)
    {
        ReadMemoryBank(MemBanks.ProductInfo, POWER_ON_CC_SETTING, 2, HandlePowerOnCctRead, node);
    }

    #endregion


    #region WritePowerOnCct


    protected void WritePowerOnCct(ushort value, NetworkNode node)
    {
        UnlockMemoryBank(MemBanks.ProductInfo, node);

        // The value is written most-significant byte first, which is the order
        // HandlePowerOnCctRead reassembles.
        WriteMemoryBank(MemBanks.ProductInfo, POWER_ON_CC_SETTING, Conversion.ToBigEndianByteArray(value),node); 

        LockMemoryBank(MemBanks.ProductInfo, node);
    }

    #endregion


    #region HandlePowerOnCctRead

    protected void HandlePowerOnCctRead(CommunicationMessage message)
    {
        // The first byte is shifted by nk(16) and ORed with the second. Convert.ToUInt16 throws
        // OverflowException if the result falls outside the ushort range.
        AddPowerOnCctRow(Convert.ToUInt16(message.Data[0] << ConstantLookup.nk(16) | message.Data[1]));
    }

    #endregion

    #region AddPowerOnCctRow

    protected void AddPowerOnCctRow(UInt16 data)
    {
        // A value equal to nk(7) is stored as nk(17) instead, and every other value is stored
        // unchanged.
        FeatureData[FeatureSet.TouchAndDim.PowerOnCCT].Rows.Add(new object[]{(data == ConstantLookup.nk(7)) ? ConstantLookup.nk(17) : data});
    }

    #endregion


    #endregion
}
