/*
 * Specialises SecondaryBankController so that the enabled flag and the EOL value are written
 * straight into memory bank lt(10) instead of through command entries. The inherited RefreshNode
 * and response handlers still do the reading and decoding. The EOL value goes to offset lt(4), the
 * same spot the inherited RefreshNode reads.
 */
using CommLayer;
using CommLayerInterface;

using NetworkLayout;

using DeviceLayerInterface;

using Utility;

using FeatureGenerics;

internal class ExtendedBankController : SecondaryBankController
{
    public ExtendedBankController(ICommunicationManager commManager) : base(commManager)
    {
    }

    protected override void ResetNode(NetworkNode node)
    {
        // The offset must match SetNodeEnabled below, so the value read back is the one that
        // was written.
        ReadMemoryBank((ushort)IntegerLookup.lt(10), (byte)IntegerLookup.lt(16), (byte)IntegerLookup.lt(0), HandleMessage, node);
    }

    protected override void SetNodeEnabled(bool enabled, NetworkNode node)
    {
        byte[] buffer = new byte[IntegerLookup.lt(0)];
        buffer[IntegerLookup.lt(1)] = (byte)(enabled ? IntegerLookup.lt(0) : IntegerLookup.lt(1));

        UnlockMemoryBank((ushort)IntegerLookup.lt(10), node);
        WriteMemoryBank((ushort)IntegerLookup.lt(10), (byte)IntegerLookup.lt(16), buffer, node);
        LockMemoryBank((ushort)IntegerLookup.lt(10), node);

    }

    protected override void SetNodeEolValue(int value, NetworkNode node)
    {
        byte[] valueToSend = new byte[IntegerLookup.lt(0)];
        valueToSend[IntegerLookup.lt(1)] = (byte)(value / StepSize);

        // The write is bracketed by unlocking and relocking the same bank, so the bank ends locked
        // again after each change.
        UnlockMemoryBank((ushort)IntegerLookup.lt(10), node);
        WriteMemoryBank((ushort)IntegerLookup.lt(10), (byte)IntegerLookup.lt(4), valueToSend, node);
        LockMemoryBank((ushort)IntegerLookup.lt(10), node);
           
    }
}
