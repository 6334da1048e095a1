/*
 * Handles a device that keeps personality alongside DMX address and grouping in one memory bank.
 * It reuses the grouping layer's reply handlers and stored group size, while it points every read
 * and write at a different bank and different offsets. Personality adds a one-byte read, whose
 * reply becomes a row in the Personality table, and a one-byte write that is wrapped in an unlock
 * and a lock like the other writes.
 */
using CommLayer;
using CommLayerInterface;
using FeatureDriverAddressing;
using FeatureGenerics;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

/// <summary>
/// Driver Addressing - This device stores personality, grouping and dmx address in one memory bank.
/// </summary>
internal class PersonalityLayer : GroupingLayer
{
    internal PersonalityLayer(ICommunicationManager commManager) : base(commManager)
    {
    }

    #region Protocol

    #region Memory Banks

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantLookup.me(6) };
    }

    #endregion

    #region Get Data

    protected override void ReadDmxAddress(NetworkNode node)
    {
        // Uses the same two-byte, high-byte-first layout as the base, so the inherited
        // ReceiveAddress decodes it.
        ReadMemoryBank((ushort)ConstantLookup.me(6), (byte)ConstantLookup.me(4), 2, ReceiveAddress, node);
    }

    protected override void ReadPersonality(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.me(6), (byte)ConstantLookup.me(7), 1, ReceivePersonality, node);
    }

    protected override void ReadGrouping(NetworkNode node)
    {
        // The size read comes first because the inherited ReceiveGroupAddress pairs its byte with
        // the size that ReceiveGroupSize stored.
        ReadMemoryBank((ushort)ConstantLookup.me(6), (byte)ConstantLookup.me(8), 1, ReceiveGroupSize, node);
        ReadMemoryBank((ushort)ConstantLookup.me(6), (byte)ConstantLookup.me(9), 1, ReceiveGroupAddress, node);
    }

    #endregion

    #region Set Data

    protected override void SetDmxAddress(int dmxAddress, NetworkNode node)
    {
        // For example, 513 is sent as 0x02, 0x01, and bits above 16 are dropped.
        byte[] data = new byte[2] { (byte)((dmxAddress >> 8) & 0xff), (byte)(dmxAddress & 0xff) };

        UnlockMemoryBank((ushort)ConstantLookup.me(6), node);
        WriteMemoryBank((ushort)ConstantLookup.me(6), (byte)ConstantLookup.me(4), data, node);
        LockMemoryBank((ushort)ConstantLookup.me(6), node);
    }

    protected override void SetPersonality(byte personality, NetworkNode node)
    {
        // The unlock and the lock enclose the single write, so the bank ends locked.
        UnlockMemoryBank((ushort)ConstantLookup.me(6), node);

        WriteMemoryBank((ushort)ConstantLookup.me(6), (byte)ConstantLookup.me(7), new byte[1] { personality }, node);

        LockMemoryBank((ushort)ConstantLookup.me(6), node);
    }

    protected override void SetGrouping(int groupSize, int groupAddress, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantLookup.me(6), node);

        // Both values are cast to byte and keep only their low 8 bits.
        WriteMemoryBank((ushort)ConstantLookup.me(6), (byte)ConstantLookup.me(9), new byte[1] { (byte)groupAddress }, node);
        WriteMemoryBank((ushort)ConstantLookup.me(6), (byte)ConstantLookup.me(8), new byte[1] { (byte)groupSize }, node);

        LockMemoryBank((ushort)ConstantLookup.me(6), node);
    }

    #endregion

    #region Responses

    protected void ReceivePersonality(CommunicationMessage message)
    {
        // Stores the first data byte unchanged, and an empty reply throws
        // IndexOutOfRangeException.
        AddPersonalityRow(message.Data[0]);
    }

    protected void AddPersonalityRow(byte personality)
    {
        FeatureData[FeatureSet.DriverAddressing.Personality].Rows.Add(new object[] { personality });
    }

    #endregion

    #endregion
}
