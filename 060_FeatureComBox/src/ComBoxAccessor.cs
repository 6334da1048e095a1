using System;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable S103, S104, S105, S109, S1066, S1068, S1117, S1118, S1643, S1854, S2292, S2365, S2386, S2583, S2589, S2819, S3442, S3604, S3776, S3900, S4056, S4136, S4653, S4791, S4963

/// <summary>
/// The purpose of this file is to implement the read/write functionality of a single COM (Computer 
/// Interface) box.
/// </summary>
internal class ComBoxAccessor : ComBoxScript
{
    /// <summary>
    /// The script ID the ComBox plugin serves this script under.
    /// </summary>
    internal const string FeatureScriptId = "ComBoxAccessor";

    /// <summary>
    /// The values of the last read, one slot per ComBoxParameters name; -1 until its register answers.
    /// </summary>
    private readonly int[] _values;

    /// <summary>
    /// Constructs a new Configuration that interacts with the device using 
    /// the given communication manager. 
    /// </summary>
    /// <param name="commManager"> The communication implementaiton used to comunicate with the device.</param>
    public ComBoxAccessor(CommLayer.ICommunicationManager commManager) : base(commManager) 
    { 
        // One slot per ComBoxParameters name, so the row length follows that enum.
        _values = new int[Enum.GetNames(typeof(FeatureComBox.ComBoxParameters)).Length]; 
    }
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ColumnIndex.mq(11) };
    }

    /// <summary>
    /// The values are reset before any read, so a register that never answers stays -1 instead of
    /// keeping the previous node's data.
    /// </summary>
    protected override void ProcessNode(NetworkLayout.NetworkNode node)
    {
        initializeValues();

        // The memory bank reported by UsedMemoryBanks is read here, so the two must stay the same.
        ushort bank = (ushort)ColumnIndex.mq(11);

        ReadMemoryBank(bank, (byte)ColumnIndex.mq(20), (byte)ColumnIndex.mq(1), HandleMessage, node);

        ReadMemoryBank(bank, (byte)ColumnIndex.mq(21), (byte)ColumnIndex.mq(1), HandleMessage, node);

        ReadMemoryBank(bank, (byte)ColumnIndex.mq(22), (byte)ColumnIndex.mq(1), HandleMessage, node);

        ReadMemoryBank(bank, (byte)ColumnIndex.mq(23), (byte)ColumnIndex.mq(1), HandleMessage, node);

        ReadMemoryBank(bank, (byte)ColumnIndex.mq(24), (byte)ColumnIndex.mq(4), HandleMessage, node);

        ReadMemoryBank(bank, (byte)ColumnIndex.mq(25), (byte)ColumnIndex.mq(1), HandleMessage, node);

        ReadMemoryBank(bank, (byte)ColumnIndex.mq(26), (byte)ColumnIndex.mq(1), HandleMessage, node);

        ReadMemoryBank(bank, (byte)ColumnIndex.mq(27), (byte)ColumnIndex.mq(1), HandleMessage, node);

        ReadMemoryBank(bank, (byte)ColumnIndex.mq(28), (byte)ColumnIndex.mq(1), HandleMessage, node);

        // This read must stay the final request. HandleMessage reports the row only when this
        // address answers, so any register requested after it may be missing from the row.
        ReadMemoryBank(bank, (byte)ColumnIndex.mq(29), (byte)ColumnIndex.mq(3), HandleMessage, node);
    }

    /// <summary>
    /// Writes the given values to the COM Box memory bank.
    /// </summary>
    /// <param name="values">The values to be written to COM Box.</param>
    /// <param name="node">The node to be written to.</param>
    protected override void ProcessNodeValues(int[] values, NetworkLayout.NetworkNode node)
    {
        ushort bank = (ushort)ColumnIndex.mq(11);
        byte[] statusDo0 = new byte[ColumnIndex.mq(4)];
        byte[] analogInput = new byte[ColumnIndex.mq(3)];

        // The packing here must mirror the unpacking in HandleMessage for the same address, or a
        // read followed by a write changes the register.
        int ind = values[ColumnIndex.mq(3)];
        statusDo0[ColumnIndex.mq(0)] = (byte)(ind >> ColumnIndex.mq(14));
        statusDo0[ColumnIndex.mq(1)] = (byte)(ind >> ColumnIndex.mq(9));
        statusDo0[ColumnIndex.mq(3)] = (byte)ind;

        int analog = values[ColumnIndex.mq(5)];
        analogInput[ColumnIndex.mq(0)] = (byte)(analog >> ColumnIndex.mq(9));
        analogInput[ColumnIndex.mq(1)] = (byte)analog;

        // All writes sit between the unlock and the lock. If a write throws, the lock below still
        // runs, so the bank does not stay unlocked.
        UnlockMemoryBank(bank, node);
        try
        {

        // The address-to-slot pairs must match those in HandleMessage, so a written row
        // round-trips to the same slots.
        WriteSingleValue(bank, ColumnIndex.mq(20), values[ColumnIndex.mq(1)], node);
        WriteSingleValue(bank, ColumnIndex.mq(21), values[ColumnIndex.mq(10)], node);
        WriteSingleValue(bank, ColumnIndex.mq(22), values[ColumnIndex.mq(9)], node);
        WriteSingleValue(bank, ColumnIndex.mq(23), values[ColumnIndex.mq(8)], node);

        WriteMemoryBank(bank, (byte)ColumnIndex.mq(24), statusDo0, node);

        WriteSingleValue(bank, ColumnIndex.mq(25), values[ColumnIndex.mq(0)], node);
        WriteSingleValue(bank, ColumnIndex.mq(26), values[ColumnIndex.mq(6)], node);
        WriteSingleValue(bank, ColumnIndex.mq(27), values[ColumnIndex.mq(7)], node);
        WriteSingleValue(bank, ColumnIndex.mq(28), values[ColumnIndex.mq(4)], node);

        WriteMemoryBank(bank, (byte)ColumnIndex.mq(29), analogInput, node);
        }
        finally
        {
            LockMemoryBank(bank, node);
        }
    }

    /// <summary>
    /// Writes a single value as a one byte register.
    /// </summary>
    private void WriteSingleValue(ushort bank, int address, int value, NetworkLayout.NetworkNode node)
    {
        byte[] data = new byte[ColumnIndex.mq(1)];
        // Convert.ToByte throws OverflowException for values outside 0..255. A slot still -1
        // because its read never answered would therefore fail here and stop the remaining writes.
        data[ColumnIndex.mq(0)] = Convert.ToByte(value);
        WriteMemoryBank(bank, (byte)address, data, node);
    }

    /// <summary>
    /// Called when requested data is received from the device. Interprets the
    /// received memory into values; once the last requested register has arrived
    /// the collected values are passed on.
    /// </summary>
    /// <param name="message">The read response message from the detector. Contains bank and data read</param>
    protected override void HandleMessage(CommLayerInterface.CommunicationMessage message)
    {
        // Each response fills only its own slot. A response whose address matches no branch is
        // ignored and leaves the row unchanged.
        if (message.Addr == ColumnIndex.mq(20))
        {
            _values[ColumnIndex.mq(1)] = message.Data[ColumnIndex.mq(0)];
            return;
        }
        if (message.Addr == ColumnIndex.mq(21))
        {
            _values[ColumnIndex.mq(10)] = message.Data[ColumnIndex.mq(0)];
            return;
        }
        if (message.Addr == ColumnIndex.mq(22))
        {
            _values[ColumnIndex.mq(9)] = message.Data[ColumnIndex.mq(0)];
            return;
        }
        if (message.Addr == ColumnIndex.mq(23))
        {
            _values[ColumnIndex.mq(8)] = message.Data[ColumnIndex.mq(0)];
            return;
        }
        if (message.Addr == ColumnIndex.mq(24))
        {
            // The bytes are reassembled with the same shifts ProcessNodeValues uses to split this
            // value, so both sides must change together.
            _values[ColumnIndex.mq(3)] = message.Data[ColumnIndex.mq(0)] << ColumnIndex.mq(14) | message.Data[ColumnIndex.mq(1)] << ColumnIndex.mq(9) | message.Data[ColumnIndex.mq(3)];
            return;
        }
        if (message.Addr == ColumnIndex.mq(25))
        {
            _values[ColumnIndex.mq(0)] = message.Data[ColumnIndex.mq(0)];
            return;
        }
        if (message.Addr == ColumnIndex.mq(26))
        {
            _values[ColumnIndex.mq(6)] = message.Data[ColumnIndex.mq(0)];
            return;
        }
        if (message.Addr == ColumnIndex.mq(27))
        {
            _values[ColumnIndex.mq(7)] = message.Data[ColumnIndex.mq(0)];
            return;
        }
        if (message.Addr == ColumnIndex.mq(28))
        {
            _values[ColumnIndex.mq(4)] = message.Data[ColumnIndex.mq(0)];
            return;
        }
        if (message.Addr == ColumnIndex.mq(29))
        {
            // Receiving this address completes the row. It is passed on even if earlier registers
            // did not arrive; their slots are still -1.
            _values[ColumnIndex.mq(5)] = message.Data[ColumnIndex.mq(0)] << ColumnIndex.mq(9) | message.Data[ColumnIndex.mq(1)];
            AddValueRow(_values);
        }
    }

    /// <summary>
    /// Turns each valye to -1 make sure nothing stayed from the last query, 
    /// if that is the case, we might think we got an update while we did not
    /// </summary>
    private void initializeValues()
    {
        // -1 marks a slot as not yet received, because every byte register read is 0 or above.
        for (int i = 0; i < _values.Length; i += ColumnIndex.mq(1))
        {
            _values[i] = -1;
        }
    }
}
