using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

/// <summary>
/// CLO HID script: the enabled and reset flags each sit at an address of one memory bank. No file
/// names that bank or those addresses, so reaching one of them ends the job with a
/// NotSupportedException naming it.
/// </summary>
internal class CloHidScript2 : CloHidScript
{
    public CloHidScript2(ICommunicationManager commManager) : base(commManager) { }

    private static ushort FEATURE_MB => throw new NotSupportedException("CloHidScript2.FEATURE_MB");

    private static byte ENABLED_ADDR => throw new NotSupportedException("CloHidScript2.ENABLED_ADDR");

    private static byte RESET_ADDR => throw new NotSupportedException("CloHidScript2.RESET_ADDR");

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { FEATURE_MB };
    }

    protected override void ReadEnabledFromNode(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, ENABLED_ADDR, 1, SendMessage, node);
    }

    protected override void SendMessage(CommunicationMessage message)
    {
        AddEnabledRow(message.Data[0] == 1);
    }

    protected override void WriteEnabledToNode(bool enabled, NetworkNode node)
    {
        WriteFlag(ENABLED_ADDR, enabled, node);
    }

    protected override void WriteResetToNode(bool reset, NetworkNode node)
    {
        WriteFlag(RESET_ADDR, reset, node);
    }

    private void WriteFlag(byte address, bool value, NetworkNode node)
    {
        UnlockMemoryBank(FEATURE_MB, node);
        WriteMemoryBank(FEATURE_MB, address, new[] { Convert.ToByte(value) }, node);
        LockMemoryBank(FEATURE_MB, node);
    }
}
