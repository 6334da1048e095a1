using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Device script: the two settings are two bytes of one memory bank, occupancy sharing first,
/// then the group light behavior (the order the data handler writes them in).
/// </summary>
internal class OsGlbScript : OsGlbScriptBase {
    // The bank and the settings' first address are defined nowhere in the tree; their values are
    // unknown, so reaching one ends the job.
    private static ushort MemoryBank => throw new NotSupportedException("OsGlbScript.MemoryBank");
    private static byte ValuesAddress => throw new NotSupportedException("OsGlbScript.ValuesAddress");

    private const byte ValuesLength = 2;

    public OsGlbScript(ICommunicationManager commManager) : base(commManager) {
    }

    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort>() { MemoryBank };
    }

    protected override void ReadNodeCore(NetworkNode node) {
        base.ReadMemoryBank(MemoryBank, ValuesAddress, ValuesLength, this.OnValuesRead, node);
    }

    protected override void WriteNodeCore(byte[] data, NetworkNode node) {
        base.UnlockMemoryBank(MemoryBank, node);
        base.WriteMemoryBank(MemoryBank, ValuesAddress, data, node);
        base.LockMemoryBank(MemoryBank, node);
    }

    private void OnValuesRead(CommunicationMessage message) {
        if (message.Result != Result.SUCCESS || message.Data == null || message.Data.Length < ValuesLength) {
            return;
        }

        base.FeatureData[FeatureSet.OsGlb.OccupancySharingEnabled].Rows.Add(message.Data[0] != 0);
        base.FeatureData[FeatureSet.OsGlb.GroupLightBehavior].Rows.Add(message.Data[1]);
    }
}
