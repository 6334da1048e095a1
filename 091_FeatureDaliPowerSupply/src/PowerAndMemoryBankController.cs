/*
 * Reads and writes a node's power-enable flag, which is kept in a single memory bank. OnReadNode
 * reads that bank and passes SendMessage as the callback, which turns one byte of the reply into
 * an enabled row. OnWriteEnabled writes the flag between an unlock and a lock of the same bank.
 */
using CommLayer;
using NetworkLayout;
using System.Collections.Generic;
using CommLayerInterface;
using CommLayer.InterfaceProxy;


class PowerAndMemoryBankController : DaliPowerSupplyScript
{
    /// <summary>
    /// Built from the same communication manager that is given to the base, and used only when a
    /// disabled state is written.
    /// </summary>
    private readonly CommunicationInterfaceProxy _commInterfaceProxy;

    public PowerAndMemoryBankController(ICommunicationManager commManager)
        : base(commManager)
    {
        _commInterfaceProxy = new CommunicationInterfaceProxy(commManager);
    }

    #region DaliPowerSupplyScript
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort) BankConstants.kp(4),
        };
    }

    protected override void OnReadNode(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)BankConstants.kp(4),
            (byte)BankConstants.kp(3),
            (byte)BankConstants.kp(0),
            SendMessage,
            node);
    }

    protected override void SendMessage(CommunicationMessage message)
    {
        // The flag byte is read from offset kp(1) of the reply data, the same offset
        // OnWriteEnabled writes to.
        byte powerEnable = (byte)message.Data[BankConstants.kp(1)];

        AddEnabledRow(powerEnable == BankConstants.kp(0));
    }

    protected override void OnWriteEnabled(bool enabled, NetworkNode node)
    {
        if (!enabled)
        {
            _commInterfaceProxy.EnablePowerSupply(node);
        }

        // Enabled maps to kp(0), the same value SendMessage treats as enabled, so a written
        // state reads back unchanged.
        int state = enabled ? BankConstants.kp(0) : BankConstants.kp(1);

        // The write sits between an unlock and a lock of the same bank, in that order.
        UnlockMemoryBank(
            (ushort)BankConstants.kp(4),
            node);

        byte[] data = new byte[BankConstants.kp(0)];
        data[BankConstants.kp(1)] = (byte)state;
        WriteMemoryBank(
            (ushort)BankConstants.kp(4),
            (byte)BankConstants.kp(3),
            data,
            node);

        LockMemoryBank(
            (ushort)BankConstants.kp(4),
            node);
    }

    #endregion
}
