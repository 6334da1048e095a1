using System.Collections.Generic;

/// <summary>
/// Reads and writes the enabled state, one byte in the feature's memory bank (see
/// <see cref="SrPowerSupplyMemoryMap"/>), 1 for enabled.
/// </summary>
internal class SrPowerSupplyScript2 : SrPowerSupplyScript
{
    internal SrPowerSupplyScript2(global::CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { SrPowerSupplyMemoryMap.Bank };
    }

    protected override void ProcessNode(global::NetworkLayout.NetworkNode node)
    {
        this.ReadMemoryBank(SrPowerSupplyMemoryMap.Bank, SrPowerSupplyMemoryMap.EnabledAddress, 1, this.HandleMessage, node);
    }

    protected override void HandleMessage(global::CommLayerInterface.CommunicationMessage message)
    {
        this.AppendDataRow(message.Data[0] != 0);
    }

    protected override void ApplyEnabledNode(bool enabled, global::NetworkLayout.NetworkNode node)
    {
        this.UnlockMemoryBank(SrPowerSupplyMemoryMap.Bank, node);
        this.WriteMemoryBank(SrPowerSupplyMemoryMap.Bank, SrPowerSupplyMemoryMap.EnabledAddress, new[] { enabled ? (byte)1 : (byte)0 }, node);
        this.LockMemoryBank(SrPowerSupplyMemoryMap.Bank, node);
    }
}
