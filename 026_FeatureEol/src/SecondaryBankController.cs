/*
 * Stores the enabled flag and the EOL value by writing command entry lt(14), with no unlock or
 * lock step. It reads them back from memory: the flag from bank lt(11) through HandleMessage, and
 * the EOL value from bank lt(10) at offset lt(4) through HandleMessageError.
 * ExtendedBankController inherits this read path and the handlers but replaces the writes.
 */
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;

using NetworkLayout;

using DeviceLayerInterface;

using Utility;

using FeatureGenerics;

internal class SecondaryBankController : EolFeatureScript
{
    public SecondaryBankController(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>(new ushort[]{(ushort)IntegerLookup.lt(10)});
    }


    protected override void ResetNode(NetworkNode node)
    {
        ReadMemoryBank((ushort)IntegerLookup.lt(11), (byte)IntegerLookup.lt(12), (byte)IntegerLookup.lt(0), HandleMessage, node);
    }

    protected override void RefreshNode(NetworkNode node)
    {
        ReadMemoryBank((ushort)IntegerLookup.lt(10), (byte)IntegerLookup.lt(4), (byte)IntegerLookup.lt(0), HandleMessageError, node);
    }


    protected override void SetNodeEnabled(bool enabled, NetworkNode node)
    {
        byte[] buffer = new byte[IntegerLookup.lt(2)];
        // This uses the same enabled and disabled encoding that HandleMessage decodes with its
        // mask.
        buffer[IntegerLookup.lt(1)] = (byte)(enabled ? IntegerLookup.lt(0) : IntegerLookup.lt(1));
        // Element lt(0) is set to lt(13) whatever the value of enabled.
        buffer[IntegerLookup.lt(0)] = (byte)IntegerLookup.lt(13);

        WriteCommandEntry((ushort)IntegerLookup.lt(14), (byte)IntegerLookup.lt(0), buffer, node, IntegerLookup.lt(0) != 0);

    }
    protected override void SetNodeEolValue(int value, NetworkNode node)
    {
        byte[] byteValue = new byte[IntegerLookup.lt(2)];
        byteValue[IntegerLookup.lt(1)] = (byte)(value / StepSize);
        // This is the same command entry as SetNodeEnabled, told apart only by the second
        // argument, lt(15) here and lt(0) there.
        WriteCommandEntry((ushort)IntegerLookup.lt(14), (byte)IntegerLookup.lt(15), byteValue, node, IntegerLookup.lt(0) != 0);

    }

    // Response handlers
    protected override void HandleMessage(CommunicationMessage message)
    {
        // Only the bits picked out by the mask take part in the test, so all other bits of the
        // byte are ignored.
        bool value = ((message.Data[IntegerLookup.lt(1)] & IntegerLookup.lt(0)) == IntegerLookup.lt(0));
        AddEnabledRow(value);
    }

    protected override void HandleMessageError(CommunicationMessage message)
    {
        int value = (message.Data[IntegerLookup.lt(1)]) * StepSize;
        AddEolValueRow(value);
    } 
}
