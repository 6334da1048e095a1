/*
 * Keeps a node's EOL settings in two memory banks: the enabled flag in bank lt(6) at offset lt(8),
 * and the EOL value in bank lt(7) at offset lt(9). ResetNode and RefreshNode read these back,
 * passing the replies to HandleMessage and HandleMessageError, which add an enabled row or an EOL
 * value row. The setters wrap each write between an unlock and a lock of the same bank.
 */
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;

using NetworkLayout;

using DeviceLayerInterface;

using Utility;

using FeatureGenerics;

internal class PrimaryBankController : EolFeatureScript
{
    public PrimaryBankController(ICommunicationManager commManager) : base(commManager)
    {
    }


    public override List<ushort> UsedMemoryBanks()
    {
        // Lists both banks this class reads and writes.
        return new List<ushort>(new ushort[]{(ushort)IntegerLookup.lt(6), (ushort)IntegerLookup.lt(7) });
    }


    protected override void ResetNode(NetworkNode node)
    {
        // The reply goes to HandleMessage. Read offset and length must match where and how
        // SetNodeEnabled writes, so both stay in step.
        ReadMemoryBank((ushort)IntegerLookup.lt(6), (byte)IntegerLookup.lt(8), (byte)IntegerLookup.lt(0), HandleMessage, node);
    }

    protected override void RefreshNode(NetworkNode node)
    {
        ReadMemoryBank((ushort)IntegerLookup.lt(7), (byte)IntegerLookup.lt(9), (byte)IntegerLookup.lt(0), HandleMessageError, node);
    }

    protected override void SetNodeEnabled(bool enabled, NetworkNode node)
    {
        bool valueToSend = enabled;
        byte[] buffer = new byte[IntegerLookup.lt(0)];
        switch (valueToSend)
        {
            case true:
                // This encoding must match HandleMessage, which reads this same byte value back
                // as enabled.
                buffer[IntegerLookup.lt(1)] = (byte)IntegerLookup.lt(0);
                break;
            case false:
                // Disabled gets a different byte, and HandleMessage treats any byte other than the
                // enabled one as disabled.
                buffer[IntegerLookup.lt(1)] = (byte)IntegerLookup.lt(1);
                break;
        }

        UnlockMemoryBank((ushort)IntegerLookup.lt(6), node);
        WriteMemoryBank((ushort)IntegerLookup.lt(6), (byte)IntegerLookup.lt(8), buffer, node);
        LockMemoryBank((ushort)IntegerLookup.lt(6), node);
    }

    protected override void SetNodeEolValue(int value, NetworkNode node)
    {
        byte[] valueToSend = new byte[IntegerLookup.lt(0)];
        // Integer division by StepSize drops the remainder, so with a StepSize of 5 a value of 23
        // is sent as 4 and read back by HandleMessageError as 20.
        valueToSend[IntegerLookup.lt(1)] = (byte)(value / StepSize);

        UnlockMemoryBank((ushort)IntegerLookup.lt(7), node);
        WriteMemoryBank((ushort)IntegerLookup.lt(7), (byte)IntegerLookup.lt(9), valueToSend, node);
        LockMemoryBank((ushort)IntegerLookup.lt(7), node);
    }

    // Response handlers
    protected override void HandleMessage(CommunicationMessage message)
    {
        // Compares the whole byte exactly, unlike the masked test in SecondaryBankController.
        bool value = (message.Data[IntegerLookup.lt(1)] == IntegerLookup.lt(0));
        AddEnabledRow(value);
    }

    protected override void HandleMessageError(CommunicationMessage message)
    {
        int value = (message.Data[IntegerLookup.lt(1)]) * StepSize;
        AddEolValueRow(value);
    } 
}
