using System.Collections.Generic;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;

/// <summary>
/// Reads and writes a one-byte field-task tuning value held in a single device memory bank; reads
/// go to HandleMessage, and writes are wrapped in an unlock/lock pair.
/// </summary>
class TuningValueWriter : FieldTaskTuningScriptBase
{
    public TuningValueWriter(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantLookup.ky(6) };
    }

    protected override void ReadFromNode(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.ky(6),
            (byte)ConstantLookup.ky(5),
            (byte)ConstantLookup.ky(1),
            new System.Action<CommunicationMessage>(SendMessage), node);
    }

    protected override void WriteToNode(int fieldTaskTuningValue, NetworkNode node)
    {
        // The bank must be unlocked before the write and locked again afterwards; dropping either
        // step leaves the write refused or the bank open.
        UnlockMemoryBank((ushort)ConstantLookup.ky(6), node);

        var memoryBankId = (ushort)ConstantLookup.ky(6);
        var localAddress = (byte)ConstantLookup.ky(5);

        var data = new byte[ConstantLookup.ky(1)];
        // The cast keeps only the low byte, so a value of 300 is stored as 44.
        data[ConstantLookup.ky(0)] = (byte)fieldTaskTuningValue;
        WriteMemoryBank(memoryBankId, localAddress, data, node);

        LockMemoryBank((ushort)ConstantLookup.ky(6), node);
    }

    protected override void SendMessage(CommunicationMessage message)
    {
        // Takes the first byte of the reply, matching the one-byte read requested above.
        var data = (int)message.Data[ConstantLookup.ky(0)];

        AddDataRow(data);
    }
}
