/*
 * Reads and writes a device's DMX address and grouping, which share one memory bank, and turns the
 * replies into rows of the feature's data tables. Each read hands ReadMemoryBank a reply handler,
 * and the handler decodes the bytes and appends a row. Each write sits between an unlock and a
 * lock of the same bank. Grouping takes two one-byte reads, and their replies are joined through
 * the stored group size.
 */
using CommLayer;
using CommLayerInterface;
using FeatureDriverAddressing;
using FeatureGenerics;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

/// <summary>
/// Driver Addressing - This device stores grouping and dmx address in one memory bank.
/// </summary>
internal class GroupingLayer : DriverAddressingScript
{
    internal GroupingLayer(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Group size from the size reply, kept until the group address reply makes the row.
    /// </summary>
    private int _groupSize;

    #region Protocol

    #region Memory Banks

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantLookup.me(11) };
    }

    #endregion

    #region Get Data

    protected override void ReadDmxAddress(NetworkNode node)
    {
        // Reads two bytes at the DMX address offset, and ReceiveAddress joins them high byte
        // first.
        ReadMemoryBank((ushort)ConstantLookup.me(11), (byte)ConstantLookup.me(12), 2, ReceiveAddress, node);
    }

    protected override void ReadGrouping(NetworkNode node)
    {
        // The size read is issued first because ReceiveGroupAddress pairs its byte with whatever
        // size the latest size reply stored.
        ReadMemoryBank((ushort)ConstantLookup.me(11), (byte)ConstantLookup.me(9), 1, ReceiveGroupSize, node);
        ReadMemoryBank((ushort)ConstantLookup.me(11), (byte)ConstantLookup.me(7), 1, ReceiveGroupAddress, node);
    }

    #endregion

    #region Set Data

    protected override void SetDmxAddress(int dmxAddress, NetworkNode node)
    {
        // Splits the address into a high byte and then a low byte, e.g. 300 gives 0x01, 0x2C, and
        // only the low 16 bits are sent.
        byte[] data = new byte[2] { (byte)((dmxAddress >> 8) & 0xff), (byte)(dmxAddress & 0xff) };

        UnlockMemoryBank((ushort)ConstantLookup.me(11), node);
        WriteMemoryBank((ushort)ConstantLookup.me(11), (byte)ConstantLookup.me(12), data, node);
        LockMemoryBank((ushort)ConstantLookup.me(11), node);
    }

    protected override void SetGrouping(int groupSize, int groupAddress, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantLookup.me(11), node);

        // Casting to byte keeps only the low 8 bits, e.g. 300 becomes 44.
        WriteMemoryBank((ushort)ConstantLookup.me(11), (byte)ConstantLookup.me(7), new byte[1] { (byte)groupAddress }, node);
        WriteMemoryBank((ushort)ConstantLookup.me(11), (byte)ConstantLookup.me(9), new byte[1] { (byte)groupSize }, node);

        LockMemoryBank((ushort)ConstantLookup.me(11), node);
    }

    #endregion

    #region Responses

    protected void ReceiveAddress(CommunicationMessage message)
    {
        // Reverses SetDmxAddress: the bytes 0x01, 0x2C give 1 << 8 | 44 = 300, and a reply with
        // fewer than two data bytes throws IndexOutOfRangeException.
        AddDmxAddressRow(message.Data[0] << 8 | message.Data[1]);
    }

    protected void ReceiveGroupSize(CommunicationMessage message)
    {
        _groupSize = message.Data[0];
    }

    protected void ReceiveGroupAddress(CommunicationMessage message)
    {
        // If no size reply has been handled yet, the row gets 0, the field's default.
        AddGroupRow(_groupSize, message.Data[0]);
    }

    protected void AddGroupRow(int groupSize, int groupAddress)
    {
        FeatureData[FeatureSet.DriverAddressing.Grouping].Rows.Add(new object[] { groupSize, groupAddress });
    }

    protected void AddDmxAddressRow(int groupAddress)
    {
        // Despite its name, the parameter carries the combined DMX address from ReceiveAddress.
        FeatureData[FeatureSet.DriverAddressing.DmxAddress].Rows.Add(new object[] { groupAddress });
    }

    #endregion

    #endregion
}
