/*
 * Reads and writes DALI memory banks over the first connected communication layer. Each access
 * first loads the bank and byte offset into the device's data transfer registers through SetupDtr,
 * then reads byte by byte or enables writing and writes byte by byte. The last register values and
 * short address sent are cached in fields shared across calls, so a later access can skip
 * registers that already hold the right value. The cache is cleared by ResetDataTransferRegisters
 * or by any failed register write.
 */
using System.Collections.Generic;
using System.Linq;
using DaliCommunicationModule;
using IOLab.Dali;

internal class DaliMemoryAccessor : DaliDeviceBase
{
    /// <summary>
    /// Only the first handler with IsConnected set is used; First throws InvalidOperationException
    /// when none is connected.
    /// </summary>
    private readonly List<DaliCommLayerBase> _comm;
    /// <summary>
    /// Cached values last sent: _dtr1 holds the bank's high byte, _dtr2 its low byte, _dtr the byte
    /// offset; null means unknown.
    /// </summary>
    private byte? _dtr1 = null;
    private byte? _dtr2 = null;
    private byte? _dtr = null;
    private byte? _shortAddress = null;

    internal DaliMemoryAccessor(List<DaliCommLayerBase> handlers)
    {
        _comm = handlers;
    }

    public override CommunicationData ReadMemoryBank(byte shortAddress, ushort memoryBank, byte address, byte nrOfBytes)
    {
        var dtrResult = SetupDtr(shortAddress, memoryBank, address);
        if (dtrResult == DaliResults.Correct)
            return SendDtrCommand(shortAddress, nrOfBytes);
        // On a register failure the caller still gets nrOfBytes zero bytes, so the data length
        // matches the request.
        return new CommunicationData(MemoryBankTypeMapper.QueryResultConvert(dtrResult), new byte[nrOfBytes]);
    }

    public override CommunicationData WriteMemoryBank(byte shortAddress, ushort memoryBank, byte address, byte[] data)
    {
        var dtrResult = SetupDtr(shortAddress, memoryBank, address);
        if (dtrResult == DaliResults.Correct)
            return SendDtrCommand(shortAddress, data);
        return new CommunicationData(MemoryBankTypeMapper.QueryResultConvert(dtrResult), data);
    }

    public override void ResetDataTransferRegisters()
    {
        _dtr = null;
        _dtr1 = null;
        _dtr2 = null;
    }

    private CommunicationData SendDtrCommand(byte shortAddress, byte nrOfBytes)
    {
        var index = 0;
        DaliResults result = DaliResults.Correct;
        byte[] bytes = new byte[nrOfBytes];
        byte data = 0;
        var comm = _comm.First(x => x.IsConnected);
        IDaliObject command = null;
        // Stops at the first non-Correct result; the remaining bytes stay zero and that result is
        // reported.
        while (result == DaliResults.Correct && nrOfBytes > index)
        {
            command = new Dali_READ_MEMORY_LOCATION();
            result = comm.Read(shortAddress, command, ref data);
            bytes[index] = data;
            ++index;
        }
        return new CommunicationData(MemoryBankTypeMapper.QueryResultConvert(result), bytes);

    }

    private CommunicationData SendDtrCommand(byte shortAddress, byte[] data)
    {
        DaliResults result = DaliResults.Correct;
        var comm = _comm.First(x => x.IsConnected);
        IDaliObject command = null;
        command = new Dali_ENABLE_WRITE_MEMORY();
        result = comm.Write(shortAddress, command, 0);
        // Writing is attempted only after ENABLE_WRITE_MEMORY succeeds.
        if (result != DaliResults.Correct)
            return new CommunicationData(MemoryBankTypeMapper.QueryResultConvert(result), data);
        // Every byte is sent even after a failure, and only the last write's result is returned.
        foreach (var _data in data)
        {
            command = new Dali_WRITE_MEMORY_LOCATION();
            result = comm.Write(shortAddress, command, _data);
        }
        return new CommunicationData(MemoryBankTypeMapper.QueryResultConvert(result), data);
    }
    private DaliResults SetupDtr(byte shortAddress, ushort memoryBank, byte address)
    {
        IDaliObject command = null;
        // Bank 0x0102 at offset 5 gives DTR1 = 0x01, DTR2 = 0x02, DTR = 5.
        byte dtr0 = (byte)(memoryBank >> 8),
            dtr1 = (byte)(memoryBank & 0xff),
            dtr2 = address;

        DaliResults result = DaliResults.Correct;

        bool unknown = _dtr1 == null || _dtr2 == null || _dtr == null || _shortAddress == null;
        // An offset not above the cached one resends the bank registers. With cached bank 0x0102
        // and offset 5, a request for offset 7 sends only DTR, while offset 3 sends DTR1 and then
        // DTR2 because the low byte is nonzero.
        bool setDtr1 = unknown || dtr0 != _dtr1 || _dtr >= dtr2 || shortAddress != _shortAddress;
        bool setDtr2 = unknown || dtr1 != _dtr2 || shortAddress != _shortAddress ||
            (setDtr1 && dtr1 != 0) || (_dtr >= dtr2 && dtr1 > 0);

        DaliCommLayerBase committ = _comm.First(x => x.IsConnected);
        // The cache is updated before the command is sent; a failure below clears it, so the next
        // access sends all three registers again.
        if (setDtr1 || setDtr2)
        {
            _dtr1 = dtr0;
            _shortAddress = shortAddress;
            command = new Dali_DATA_TRANSFER_REGISTER_1();
            result = committ.Write(shortAddress, command, dtr0);
        }
        if (setDtr2 && result == DaliResults.Correct)
        {
            _dtr2 = dtr1;
            command = new Dali_DATA_TRANSFER_REGISTER_2();
            result = committ.Write(shortAddress, command, dtr1);
        }
        // DTR is always sent when the earlier writes succeeded, even if the offset equals the
        // cached one.
        if (result == DaliResults.Correct)
        {
            _dtr = dtr2;
            command = new Dali_DATA_TRANSFER_REGISTER();
            result = committ.Write(shortAddress, command, dtr2);
        }
        if (result != DaliResults.Correct)
            ResetDataTransferRegisters();
        return result;
    }

}
