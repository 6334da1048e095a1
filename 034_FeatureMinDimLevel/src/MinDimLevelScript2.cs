using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;

/// <summary>
/// Reads and writes the enabled flag, the minimum dim level and the physical minimum, one byte each
/// in the feature's memory bank (see <see cref="MinDimLevelMemoryMap"/>).
/// </summary>
internal class MinDimLevelScript2 : MinDimLevelScript
{
    internal MinDimLevelScript2(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { MinDimLevelMemoryMap.Bank };
    }

    protected override void ResetNode(NetworkNode node)
    {
        ReadMemoryBank(MinDimLevelMemoryMap.Bank, MinDimLevelMemoryMap.EnabledAddress, 1, HandleMessage, node);
    }

    protected override void RefreshNode(NetworkNode node)
    {
        ReadMemoryBank(MinDimLevelMemoryMap.Bank, MinDimLevelMemoryMap.ValueAddress, 1, ReportMessage, node);
    }

    protected override void ClearNode(NetworkNode node)
    {
        ReadMemoryBank(MinDimLevelMemoryMap.Bank, MinDimLevelMemoryMap.PhysicalMinDimLevelAddress, 1, message => HandleNodeMessage(message, node), node);
    }

    protected override void SetEnabledOnNode(bool enabled, NetworkNode node)
    {
        WriteMemoryBank(MinDimLevelMemoryMap.Bank, MinDimLevelMemoryMap.EnabledAddress, new[] { enabled ? (byte)1 : (byte)0 }, node);
    }

    protected override void SetValueOnNode(int value, NetworkNode node)
    {
        WriteMemoryBank(MinDimLevelMemoryMap.Bank, MinDimLevelMemoryMap.ValueAddress, new[] { (byte)value }, node);
    }

    protected override void HandleMessage(CommunicationMessage message)
    {
        AddEnabledRow(message.Data[0] != 0);
    }

    protected override void ReportMessage(CommunicationMessage message)
    {
        AddValueRow(message.Data[0]);
    }

    protected override void HandleNodeMessage(CommunicationMessage message, NetworkNode node)
    {
        AddPhysicalValueRow(message.Data[0]);
    }
}
