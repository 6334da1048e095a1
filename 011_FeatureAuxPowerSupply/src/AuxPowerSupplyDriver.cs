/*
 * Reads and writes the unit control and status register in a node's uncommitted memory control and
 * status bank, and records each read's first data byte as a new row of the aux supply voltage
 * feature data. Reads pass ProcessMessage as the handler for the reply.
 */
using NetworkLayout;
using System.Collections.Generic;
using CommLayerInterface;
using CommLayer;
using Utility;

internal class AuxPowerSupplyDriver : AuxPowerSupplyScript
{
    public AuxPowerSupplyDriver (ICommunicationManager commManager) : base (commManager) { }
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)MEMORY_BANKS.UNCOMMITTED_MEMORY_CONTROL_AND_STATUS };
    }

    protected override void OnReadNode(NetworkNode node)
    {
        ReadMemoryBank((ushort)MEMORY_BANKS.UNCOMMITTED_MEMORY_CONTROL_AND_STATUS, (byte)LOCATIONS.UNIT_CONTROL_STATUS_REGISTER_OFFSET, (byte)MEMORY_VALUES.SINGLE_ELEMENT, ProcessMessage, node);
    }
    protected override void OnWriteNode(byte[] values, NetworkNode node)
    {
        // The bank is unlocked just before the write and locked again straight after it.
        UnlockMemoryBank((ushort)MEMORY_BANKS.UNCOMMITTED_MEMORY_CONTROL_AND_STATUS, node);
        WriteMemoryBank((ushort)MEMORY_BANKS.UNCOMMITTED_MEMORY_CONTROL_AND_STATUS, (byte)LOCATIONS.UNIT_CONTROL_STATUS_REGISTER_OFFSET, values, node);
        LockMemoryBank((ushort)MEMORY_BANKS.UNCOMMITTED_MEMORY_CONTROL_AND_STATUS, node);
    }

    /// <summary>
    /// Only Data[0] is kept, so each reply adds one single-column row.
    /// </summary>
    protected override void ProcessMessage(CommunicationMessage message)
    {
        //message.Data[0] contains Aux Power Supply Voltage value
        FeatureData[FeatureSet.AuxPowerSupply.AuxSupplyVoltage].Rows.Add(new object[1] { message.Data[0] });
    }
}
