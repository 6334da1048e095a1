using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

/// <summary>
/// The AOC scripts of the AocFeatureScript line: the enabled flag and the AOC value each sit at an
/// address of a memory bank, the value high byte first. No file names the banks or addresses of
/// these scripts, so reaching one of them ends the job with a NotSupportedException naming it.
/// </summary>
internal abstract class AocNodeScript : AocFeatureScript
{
    protected AocNodeScript(ICommunicationManager commManager) : base(commManager) { }

    protected virtual ushort EnabledBank => throw Unknown(nameof(EnabledBank));

    protected virtual byte EnabledAddress => throw Unknown(nameof(EnabledAddress));

    protected virtual ushort ValueBank => throw Unknown(nameof(ValueBank));

    protected virtual byte ValueAddress => throw Unknown(nameof(ValueAddress));

    /// <summary>
    /// Bytes of the AOC value in the bank.
    /// </summary>
    protected virtual byte ValueLength => 1;

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { EnabledBank, ValueBank };
    }

    protected override void ResetNode(NetworkNode node)
    {
        ReadMemoryBank(EnabledBank, EnabledAddress, 1, HandleMessageReceived, node);
    }

    protected override void LoadAoc(NetworkNode node)
    {
        ReadMemoryBank(ValueBank, ValueAddress, ValueLength, HandleCommunicationMessage, node);
    }

    protected override void HandleMessageReceived(CommunicationMessage message)
    {
        AddEnabledRow(message.Data[0] == 0x01);
    }

    protected override void HandleCommunicationMessage(CommunicationMessage message)
    {
        int value = 0;
        foreach (byte b in message.Data)
        {
            value = (value << 8) | b;
        }

        AddAocValueRow(value);
    }

    protected override void SetEnabledNode(bool enabled, NetworkNode node)
    {
        UnlockMemoryBank(EnabledBank, node);
        WriteMemoryBank(EnabledBank, EnabledAddress, new[] { Convert.ToByte(enabled) }, node);
        LockMemoryBank(EnabledBank, node);
    }

    protected override void SetAocValueNode(int value, NetworkNode node)
    {
        byte[] data = new byte[ValueLength];
        for (int i = data.Length - 1; i >= 0; i--, value >>= 8)
        {
            data[i] = (byte)value;
        }

        UnlockMemoryBank(ValueBank, node);
        WriteMemoryBank(ValueBank, ValueAddress, data, node);
        LockMemoryBank(ValueBank, node);
    }

    private NotSupportedException Unknown(string member)
    {
        return new NotSupportedException(GetType().Name + "." + member);
    }
}

/// <summary>
/// AOC script whose value is written only while the output is enabled (see AocDataHandler).
/// </summary>
internal class OutputToggleNode : AocNodeScript
{
    public OutputToggleNode(ICommunicationManager commManager) : base(commManager) { }
}

/// <summary>
/// AOC script with the enabled flag and the value in two banks.
/// </summary>
internal class DualBankSwitchNode : AocNodeScript
{
    public DualBankSwitchNode(ICommunicationManager commManager) : base(commManager) { }
}

/// <summary>
/// AOC script with a 16-bit value, every value of which is valid.
/// </summary>
internal class SixteenBitChannelNode : AocNodeScript
{
    public SixteenBitChannelNode(ICommunicationManager commManager) : base(commManager) { }

    protected override byte ValueLength => 2;
}
