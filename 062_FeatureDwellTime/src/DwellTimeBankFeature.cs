/*
 * Reads and writes two one-byte dwell-time flags kept at offset 0x04 of two memory banks on a
 * network node. A read asks for one byte, and its callback turns that byte into a bool and appends
 * it as a row to a feature table. The values bank feeds the Active table and the active bank feeds
 * the Enabled table. Each write is wrapped in an unlock and a lock of the same bank.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;


internal class DwellTimeBankFeature : DwellTimeFeatureBase
{
    private const ushort VALUES_MB = 0x9000;
    private const ushort ACTIVE_MB = 0x9100;
    private const byte ACTIVE_ADDR = 0x04;
    private const byte VALUES_ADDR = 0x04;

    public DwellTimeBankFeature(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Lists both banks this feature touches, active bank first, as a new list on each call.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        List<ushort> usedBanks = new List<ushort>()
        {
            DwellTimeBankFeature.ACTIVE_MB, DwellTimeBankFeature.VALUES_MB
        };
        return usedBanks;
    }

    protected override void ReadValuesBank(NetworkNode node)
    {
        // Asks for a length of 0x01 because the callback reads only Data[0].
        ReadMemoryBank(DwellTimeBankFeature.VALUES_MB, DwellTimeBankFeature.VALUES_ADDR, 0x01,
            ActiveReadCallback, node);
    }

    protected override void WriteValuesBank(byte[] data, NetworkNode node)
    {
        // Unlock, write and lock run in this order on the same bank, as in WriteEnabledBank.
        UnlockMemoryBank(VALUES_MB, node);
        WriteMemoryBank(VALUES_MB, VALUES_ADDR, data, node);
        LockMemoryBank(VALUES_MB, node);
    }
    
    protected override void ReadEnabledBank(NetworkNode node)
    {
        ReadMemoryBank(DwellTimeBankFeature.ACTIVE_MB, DwellTimeBankFeature.ACTIVE_ADDR, 0x01,
            EnableReadCallback, node);
    }
    
    protected override void WriteEnabledBank(byte[] data, NetworkNode node)
    {
        UnlockMemoryBank(ACTIVE_MB, node);
        WriteMemoryBank(ACTIVE_MB, ACTIVE_ADDR, data, node);
        LockMemoryBank(ACTIVE_MB, node);
    }

    private void ActiveReadCallback(CommunicationMessage message)
    {
        // Only 0x01 counts as true; 0x00, 0xFF or any other byte gives false.
        bool status = message.Data[0] == 0x01;
        // Each callback adds one row, so the table holds a single row only if it was cleared
        // before the read.
        FeatureData[FeatureSet.DwellTime.Active].Rows.Add(new object[]{status});
    }

    private void EnableReadCallback(CommunicationMessage message)
    {
        bool status = message.Data[0] == 0x01;
        FeatureData[FeatureSet.DwellTime.Enabled].Rows.Add(new object[]{status});
    }
}
