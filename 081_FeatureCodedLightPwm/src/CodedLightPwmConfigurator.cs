/*
 * Reads and writes a coded-light node's PWM calibration through three memory banks. The
 * configuration bank holds ten duty-cycle values, the LED current, the reference voltage and a CRC
 * byte. The two offset banks hold 50-byte offset blocks for 10–50% and for 60–100%. Each write
 * unlocks its bank, writes, then locks it again, and appends the written bytes to that bank's
 * list, whose 8-bit CRC is later written to the bank's CRC address. PrepareTables,
 * LoadCalibrationData and LoadOffsetData clear those lists, so they must run before the writes
 * their CRC should cover. Reads pass a handler to ReadMemoryBank, and each handler decodes the
 * big-endian reply and hands it to an inherited Add…Row method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;

internal class CodedLightPwmConfigurator : PwmFeatureBase
{
    /// <summary>
    /// First data address in each bank: duty cycles start here in the configuration bank, and the
    /// 10% and 60% offset blocks start here in the two offset banks.
    /// </summary>
    private const int StartAddress = 4;
    private const int PercentStep = 10;
    /// <summary>
    /// Subtracted from percent/10 so that 60% maps to the first block of the upper offset bank.
    /// </summary>
    private const int UpperTableFirstStep = 6;
    /// <summary>
    /// Ten duty cycles, 10% to 100% in steps of 10, stored as 20 bytes.
    /// </summary>
    private const int AmountOfDutyCycles = 10;
    private const int AmountOfBytesPerUshort = 2;
    private const int AmountOfValuesPerTable = 5;
    private const int AmountOfBytesPerTable = 10;
    /// <summary>
    /// One offset block per percent level: five tables of 10 bytes each, so 50 bytes.
    /// </summary>
    private const int AmountOfBytesPerPercent = 50;
    private const int BitShiftForConvertUshortInByteArray = 8;
    private const int ByteMask = 0xFF;

    private static readonly ushort ConfigurationMemoryBank = (ushort)ConfigurationConstants.sb(24);
    private static readonly ushort Offset10To50MemoryBank = (ushort)ConfigurationConstants.sb(25);
    private static readonly ushort Offset60To100MemoryBank = (ushort)ConfigurationConstants.sb(26);
    private static readonly byte LedCurrentAddress = (byte)ConfigurationConstants.sb(27);
    private static readonly byte ReferenceVoltageAddress = (byte)ConfigurationConstants.sb(28);
    private static readonly byte ConfigurationCrcAddress = (byte)ConfigurationConstants.sb(29);
    /// <summary>
    /// The same address holds the CRC byte in both offset banks.
    /// </summary>
    private static readonly byte OffsetCrcAddress = (byte)ConfigurationConstants.sb(30);
    /// <summary>
    /// Inclusive bounds that WriteDataToLocationMemory checks before writing any offset table.
    /// </summary>
    private static readonly int MaxOffsetValue = ConfigurationConstants.sb(32);
    private static readonly int MinOffsetValue = ConfigurationConstants.sb(33);

    /// <summary>
    /// Bytes written since the last reset of each bank, in write order; each bank's CRC covers its list.
    /// </summary>
    private List<byte> _calculateConfigurationCrc = new List<byte>();
    /// <summary>
    /// Filled by WriteDataToLocationMemory for the 10–50% bank and cleared by LoadCalibrationData.
    /// </summary>
    private List<byte> _calculateOffset10To50Crc = new List<byte>();
    /// <summary>
    /// Filled by WriteDataToLocationMemory for the 60–100% bank and cleared by LoadOffsetData.
    /// </summary>
    private List<byte> _calculateOffset60To100Crc = new List<byte>();

    public CodedLightPwmConfigurator(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { ConfigurationMemoryBank, Offset10To50MemoryBank, Offset60To100MemoryBank };
    }

    /// <summary>
    /// Writes each duty cycle's value as a big-endian ushort into the configuration bank under one
    /// unlock/lock pair, adding its bytes to the configuration CRC list in list order.
    /// </summary>
    protected override void UpdateOffsetValues(List<PwmLevel> dutyCycles, NetworkNode node)
    {
        UnlockMemoryBank(ConfigurationMemoryBank, node);
        foreach (var dutyCycle in dutyCycles)
        {
            byte[] data = ConvertOffsetsToByteArray(dutyCycle.Value);
            // Two bytes per 10% step: 10% goes to address 4, 50% to 12 and 100% to 22. Integer
            // division truncates other percents, so 35% is written at 8, the same address as 30%.
            byte address = (byte)(StartAddress + (dutyCycle.Percent / PercentStep - 1) * AmountOfBytesPerUshort);
            _calculateConfigurationCrc.AddRange(data);
            WriteMemoryBank(ConfigurationMemoryBank, address, data, node);
        }

        LockMemoryBank(ConfigurationMemoryBank, node);
    }

    /// <summary>
    /// Reads the 20 duty-cycle bytes back; MessageHandleNumberOfOffsets decodes them.
    /// </summary>
    protected override void ResetDutyCycleTable(NetworkNode node)
    {
        ReadMemoryBank(ConfigurationMemoryBank, (byte)StartAddress, (byte)(AmountOfDutyCycles * AmountOfBytesPerUshort), MessageHandleNumberOfOffsets, node);
    }

    /// <summary>
    /// Writes each level's five tables into one offset bank under a single unlock/lock pair. Only
    /// the last entry's Level chooses the bank, and every entry in the list is written to that
    /// bank.
    /// </summary>
    protected override void WriteOffsetValues(List<CodedLightTable> offsets, NetworkNode node)
    {
        if (offsets.Last().Level <= 50)
        {
            UnlockMemoryBank(Offset10To50MemoryBank, node);
            foreach (var offset in offsets)
            {
                // Each level takes a 50-byte block: 10% starts at 4, 30% at 104 and 50% at 204.
                // Inside a block, Phases, Gammas, Ramps, Thresholds and Frames follow at +0, +10,
                // +20, +30 and +40. MessageHandleNumberOfPwmOffsets reads them back in the same
                // order.
                byte address = (byte)(StartAddress + (offset.Level / PercentStep - 1) * AmountOfBytesPerPercent);
                WriteDataToLocationMemory(offset.Phases, address, Offset10To50MemoryBank, node);
                WriteDataToLocationMemory(offset.Gammas, (byte)(address + AmountOfBytesPerTable), Offset10To50MemoryBank, node);
                WriteDataToLocationMemory(offset.Ramps, (byte)(address + AmountOfBytesPerTable * 2), Offset10To50MemoryBank, node);
                WriteDataToLocationMemory(offset.Thresholds, (byte)(address + AmountOfBytesPerTable * 3), Offset10To50MemoryBank, node);
                WriteDataToLocationMemory(offset.Frames, (byte)(address + AmountOfBytesPerTable * 4), Offset10To50MemoryBank, node);
            }
            LockMemoryBank(Offset10To50MemoryBank, node);
        }
        else
        {
            UnlockMemoryBank(Offset60To100MemoryBank, node);
            foreach (var offset in offsets)
            {
                // Same layout in the upper bank, shifted by UpperTableFirstStep: 80% starts at 4 +
                // 2 * 50 = 104.
                byte address = (byte)(StartAddress + (offset.Level / PercentStep - UpperTableFirstStep) * AmountOfBytesPerPercent);
                WriteDataToLocationMemory(offset.Phases, address, Offset60To100MemoryBank, node);
                WriteDataToLocationMemory(offset.Gammas, (byte)(address + AmountOfBytesPerTable), Offset60To100MemoryBank, node);
                WriteDataToLocationMemory(offset.Ramps, (byte)(address + AmountOfBytesPerTable * 2), Offset60To100MemoryBank, node);
                WriteDataToLocationMemory(offset.Thresholds, (byte)(address + AmountOfBytesPerTable * 3), Offset60To100MemoryBank, node);
                WriteDataToLocationMemory(offset.Frames, (byte)(address + AmountOfBytesPerTable * 4), Offset60To100MemoryBank, node);
            }
            LockMemoryBank(Offset60To100MemoryBank, node);
        }
    }

    /// <summary>
    /// Requests the 50-byte block for one level of the 10–50% bank, using the same address formula
    /// as WriteOffsetValues. A percent other than 10, 20, 30, 40 or 50 matches no case, so nothing
    /// is read.
    /// </summary>
    protected override void BuildOffsetTable(NetworkNode node, int percent)
    {
        byte address = (byte)(StartAddress + (percent / PercentStep - 1) * AmountOfBytesPerPercent);
        switch (percent)
        {
            case 10:
                ReadMemoryBank(Offset10To50MemoryBank, address, (byte)AmountOfBytesPerPercent, MessageHandleOffset10Percent, node);
                break;
            case 20:
                ReadMemoryBank(Offset10To50MemoryBank, address, (byte)AmountOfBytesPerPercent, MessageHandleOffset20Percent, node);
                break;
            case 30:
                ReadMemoryBank(Offset10To50MemoryBank, address, (byte)AmountOfBytesPerPercent, MessageHandleOffset30Percent, node);
                break;
            case 40:
                ReadMemoryBank(Offset10To50MemoryBank, address, (byte)AmountOfBytesPerPercent, MessageHandleOffset40Percent, node);
                break;
            case 50:
                ReadMemoryBank(Offset10To50MemoryBank, address, (byte)AmountOfBytesPerPercent, MessageHandleOffset50Percent, node);
                break;
        }
    }

    /// <summary>
    /// Counterpart of BuildOffsetTable for the 60–100% bank; a percent outside 60 to 100 in steps
    /// of 10 issues no read.
    /// </summary>
    protected override void BuildAltOffsetTable(NetworkNode node, int percent)
    {
        // 60% maps to 4 and 100% to 204, matching WriteOffsetValues.
        byte address = (byte)(StartAddress + (percent / PercentStep - UpperTableFirstStep) * AmountOfBytesPerPercent);
        switch (percent)
        {
            case 60:
                ReadMemoryBank(Offset60To100MemoryBank, address, (byte)AmountOfBytesPerPercent, MessageHandleOffset60Percent, node);
                break;
            case 70:
                ReadMemoryBank(Offset60To100MemoryBank, address, (byte)AmountOfBytesPerPercent, MessageHandleOffset70Percent, node);
                break;
            case 80:
                ReadMemoryBank(Offset60To100MemoryBank, address, (byte)AmountOfBytesPerPercent, MessageHandleOffset80Percent, node);
                break;
            case 90:
                ReadMemoryBank(Offset60To100MemoryBank, address, (byte)AmountOfBytesPerPercent, MessageHandleOffset90Percent, node);
                break;
            case 100:
                ReadMemoryBank(Offset60To100MemoryBank, address, (byte)AmountOfBytesPerPercent, MessageHandleOffset100Percent, node);
                break;
        }
    }

    /// <summary>
    /// Adds the big-endian bytes to the configuration CRC list before writing them at
    /// LedCurrentAddress, so the next WriteConfigurationCrcValue covers them.
    /// </summary>
    protected override void WriteLedCurrent(ushort data, NetworkNode node)
    {
        var dataArray = ConvertOffsetsToByteArray(data);
        _calculateConfigurationCrc.AddRange(dataArray);
        UnlockMemoryBank(ConfigurationMemoryBank, node);
        WriteMemoryBank(ConfigurationMemoryBank, LedCurrentAddress, dataArray, node);
        LockMemoryBank(ConfigurationMemoryBank, node);
    }

    /// <summary>
    /// Reads the two LED-current bytes back; MessageHandleDataLocationMemory10To50 decodes them.
    /// </summary>
    protected override void ClearLedCurrentTable(NetworkNode node)
    {
        ReadMemoryBank(ConfigurationMemoryBank, LedCurrentAddress, (byte)AmountOfBytesPerUshort, MessageHandleDataLocationMemory10To50, node);
    }

    /// <summary>
    /// Same pattern as WriteLedCurrent, but at ReferenceVoltageAddress.
    /// </summary>
    protected override void WriteReferenceVoltage(ushort data, NetworkNode node)
    {
        var dataArray = ConvertOffsetsToByteArray(data);
        _calculateConfigurationCrc.AddRange(dataArray);
        UnlockMemoryBank(ConfigurationMemoryBank, node);
        WriteMemoryBank(ConfigurationMemoryBank, ReferenceVoltageAddress, dataArray, node);
        LockMemoryBank(ConfigurationMemoryBank, node);
    }

    /// <summary>
    /// Reads the two reference-voltage bytes back; MessageHandleDataLocationMemory decodes them.
    /// </summary>
    protected override void ClearReferenceVoltageTable(NetworkNode node)
    {
        ReadMemoryBank(ConfigurationMemoryBank, ReferenceVoltageAddress, (byte)AmountOfBytesPerUshort, MessageHandleDataLocationMemory, node);
    }

    /// <summary>
    /// Reads the single stored configuration CRC byte, which MessageHandleDataLocationMemoryCrc
    /// passes on.
    /// </summary>
    protected override void WriteConfigurationCrcTable(NetworkNode node)
    {
        ReadMemoryBank(ConfigurationMemoryBank, ConfigurationCrcAddress, 1, MessageHandleDataLocationMemoryCrc, node);
    }

    /// <summary>
    /// Starts a new configuration CRC list. Call it before UpdateOffsetValues, WriteLedCurrent and
    /// WriteReferenceVoltage, or bytes from an earlier run stay in the CRC input.
    /// </summary>
    protected override void PrepareTables()
    {
        _calculateConfigurationCrc = new List<byte>();
    }

    /// <summary>
    /// The CRC covers the configuration bytes in the order this instance wrote them since
    /// PrepareTables, not a read-back of the bank. Bank contents that were not written in this run
    /// are left out.
    /// </summary>
    protected override void WriteConfigurationCrcValue(NetworkNode node)
    {
        byte crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateConfigurationCrc.ToArray());
        UnlockMemoryBank(ConfigurationMemoryBank, node);
        WriteMemoryBank(ConfigurationMemoryBank, ConfigurationCrcAddress, new[] { crc }, node);
        LockMemoryBank(ConfigurationMemoryBank, node);
    }

    /// <summary>
    /// Reads the stored CRC byte of the 10–50% offset bank.
    /// </summary>
    protected override void WriteOffset10To50Crc(NetworkNode node)
    {
        ReadMemoryBank(Offset10To50MemoryBank, OffsetCrcAddress, 1, MessageHandleDataLocationMemoryCrc10To50Offset, node);
    }

    /// <summary>
    /// Clears the 10–50% CRC list; call it before the WriteOffsetValues calls it should cover.
    /// </summary>
    protected override void LoadCalibrationData()
    {
        _calculateOffset10To50Crc = new List<byte>();
    }

    /// <summary>
    /// Writes the CRC of the 10–50% offset bytes collected since LoadCalibrationData to that bank's
    /// OffsetCrcAddress.
    /// </summary>
    protected override void WriteOffset10To50Values(NetworkNode node)
    {
        byte crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset10To50Crc.ToArray());
        UnlockMemoryBank(Offset10To50MemoryBank, node);
        WriteMemoryBank(Offset10To50MemoryBank, OffsetCrcAddress, new[] { crc }, node);
        LockMemoryBank(Offset10To50MemoryBank, node);
    }

    /// <summary>
    /// Reads the stored CRC byte of the 60–100% offset bank.
    /// </summary>
    protected override void WriteOffset60To100Crc(NetworkNode node)
    {
        ReadMemoryBank(Offset60To100MemoryBank, OffsetCrcAddress, 1, MessageHandleDataLocationMemoryCrc60To100Offset, node);
    }

    /// <summary>
    /// Clears the 60–100% CRC list; call it before the WriteOffsetValues calls it should cover.
    /// </summary>
    protected override void LoadOffsetData()
    {
        _calculateOffset60To100Crc = new List<byte>();
    }

    /// <summary>
    /// Writes the CRC of the 60–100% offset bytes collected since LoadOffsetData to that bank's
    /// OffsetCrcAddress.
    /// </summary>
    protected override void WriteOffset60To100Table(NetworkNode node)
    {
        byte crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset60To100Crc.ToArray());
        UnlockMemoryBank(Offset60To100MemoryBank, node);
        WriteMemoryBank(Offset60To100MemoryBank, OffsetCrcAddress, new[] { crc }, node);
        LockMemoryBank(Offset60To100MemoryBank, node);
    }

    /// <summary>
    /// Splits a ushort big-endian, high byte first: 0x1234 gives {0x12, 0x34}.
    /// </summary>
    private static byte[] ConvertOffsetsToByteArray(ushort data)
    {
        var dataArray = new byte[AmountOfBytesPerUshort];
        dataArray[1] = (byte)(data & ByteMask);
        dataArray[0] = (byte)((data >> BitShiftForConvertUshortInByteArray) & ByteMask);
        return dataArray;
    }

    /// <summary>
    /// Checks, converts and writes one five-value table at the given address; the caller unlocks
    /// the bank before and locks it after.
    /// </summary>
    private void WriteDataToLocationMemory(short[] data, byte address, ushort memoryBank, NetworkNode node)
    {
        // Every element is range-checked, but only the first five are written. The exception is
        // thrown before this table's bytes are added to a CRC list or written.
        if (data.Any(value => value > MaxOffsetValue || value < MinOffsetValue))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStringStore.LookupString(15134), ResourceStringStore.LookupString(15143)));
        }

        byte[] dataValues = new byte[AmountOfBytesPerTable];

        for (int i = 0; i < AmountOfValuesPerTable; i++)
        {
            // Two's-complement bytes, high byte first: -2 becomes 0xFF, 0xFE.
            dataValues[i * AmountOfBytesPerUshort] = (byte)(data[i] >> BitShiftForConvertUshortInByteArray & ByteMask);
            dataValues[i * AmountOfBytesPerUshort + 1] = (byte)(data[i] & ByteMask);
        }

        // Only the two offset banks feed a CRC list here; any other bank number is written without
        // CRC tracking.
        if (memoryBank == Offset10To50MemoryBank)
        {
            _calculateOffset10To50Crc.AddRange(dataValues);
        }
        if (memoryBank == Offset60To100MemoryBank)
        {
            _calculateOffset60To100Crc.AddRange(dataValues);
        }
        WriteMemoryBank(memoryBank, address, dataValues, node);
    }

    /// <summary>
    /// Decodes ten big-endian ushorts and labels them 10%, 20% … 100% by position, reversing the
    /// addressing in UpdateOffsetValues.
    /// </summary>
    private void MessageHandleNumberOfOffsets(CommunicationMessage message)
    {
        int index = 0;
        List<PwmLevel> dutyCycles = new List<PwmLevel>();
        for (int i = 0; i < AmountOfDutyCycles; i++)
        {
            ushort value = (ushort)((message.Data[index] << BitShiftForConvertUshortInByteArray) + message.Data[index + 1]);
            dutyCycles.Add(new PwmLevel((byte)(i * PercentStep + PercentStep)) { Value = value });
            index += AmountOfBytesPerUshort;
        }

        AddDutyCycleRows(dutyCycles);
    }

    /// <summary>
    /// The ten percent handlers differ only in the percent and the FeatureSet row they fill. Which
    /// handler BuildOffsetTable or BuildAltOffsetTable passes fixes the percent.
    /// </summary>
    private void MessageHandleOffset10Percent(CommunicationMessage message)
    {
        var offsets = MessageHandleNumberOfPwmOffsets(message, 10);
        AddOffsetRow(FeatureSet.CodedLightPwm.PwmOffsets10Percent, offsets);
    }

    private void MessageHandleOffset20Percent(CommunicationMessage message)
    {
        var offsets = MessageHandleNumberOfPwmOffsets(message, 20);
        AddOffsetRow(FeatureSet.CodedLightPwm.PwmOffsets20Percent, offsets);
    }

    private void MessageHandleOffset30Percent(CommunicationMessage message)
    {
        var offsets = MessageHandleNumberOfPwmOffsets(message, 30);
        AddOffsetRow(FeatureSet.CodedLightPwm.PwmOffsets30Percent, offsets);
    }

    private void MessageHandleOffset40Percent(CommunicationMessage message)
    {
        var offsets = MessageHandleNumberOfPwmOffsets(message, 40);
        AddOffsetRow(FeatureSet.CodedLightPwm.PwmOffsets40Percent, offsets);
    }

    private void MessageHandleOffset50Percent(CommunicationMessage message)
    {
        var offsets = MessageHandleNumberOfPwmOffsets(message, 50);
        AddOffsetRow(FeatureSet.CodedLightPwm.PwmOffsets50Percent, offsets);
    }

    private void MessageHandleOffset60Percent(CommunicationMessage message)
    {
        var offsets = MessageHandleNumberOfPwmOffsets(message, 60);
        AddOffsetRow(FeatureSet.CodedLightPwm.PwmOffsets60Percent, offsets);
    }

    private void MessageHandleOffset70Percent(CommunicationMessage message)
    {
        var offsets = MessageHandleNumberOfPwmOffsets(message, 70);
        AddOffsetRow(FeatureSet.CodedLightPwm.PwmOffsets70Percent, offsets);
    }

    private void MessageHandleOffset80Percent(CommunicationMessage message)
    {
        var offsets = MessageHandleNumberOfPwmOffsets(message, 80);
        AddOffsetRow(FeatureSet.CodedLightPwm.PwmOffsets80Percent, offsets);
    }

    private void MessageHandleOffset90Percent(CommunicationMessage message)
    {
        var offsets = MessageHandleNumberOfPwmOffsets(message, 90);
        AddOffsetRow(FeatureSet.CodedLightPwm.PwmOffsets90Percent, offsets);
    }

    private void MessageHandleOffset100Percent(CommunicationMessage message)
    {
        var offsets = MessageHandleNumberOfPwmOffsets(message, 100);
        AddOffsetRow(FeatureSet.CodedLightPwm.PwmOffsets100Percent, offsets);
    }

    /// <summary>
    /// Splits the 50-byte reply into five 10-byte tables at offsets 0, 10, 20, 30 and 40. Because
    /// message.Data is indexed from 0, the reply must begin at the block's first byte.
    /// </summary>
    private CodedLightTable MessageHandleNumberOfPwmOffsets(CommunicationMessage message, int percent)
    {
        int index = 0;

        short[] phases = ReadOffsetsFromByteArray(message, index);
        short[] gammas = ReadOffsetsFromByteArray(message, index + AmountOfBytesPerTable);
        short[] ramps = ReadOffsetsFromByteArray(message, index + AmountOfBytesPerTable * 2);
        short[] thresholds = ReadOffsetsFromByteArray(message, index + AmountOfBytesPerTable * 3);
        short[] frames = ReadOffsetsFromByteArray(message, index + AmountOfBytesPerTable * 4);

        return new CodedLightTable((byte)percent)
        {
            Phases = phases,
            Gammas = gammas,
            Ramps = ramps,
            Thresholds = thresholds,
            Frames = frames
        };
    }

    /// <summary>
    /// The short cast restores negative values: bytes 0xFF, 0xFE give 65534 as an int, which
    /// becomes -2.
    /// </summary>
    private short[] ReadOffsetsFromByteArray(CommunicationMessage message, int index)
    {
        short[] value = new short[AmountOfValuesPerTable];
        int i = 0;

        while (i < AmountOfValuesPerTable)
        {
            value[i] = (short)((message.Data[index] << BitShiftForConvertUshortInByteArray) + message.Data[index + 1]);
            index += AmountOfBytesPerUshort;
            i += 1;
        }
        return value;
    }

    private void MessageHandleDataLocationMemory(CommunicationMessage message)
    {
        // Two bytes, big-endian, as written by WriteReferenceVoltage.
        ushort result = (ushort)((message.Data[0] << BitShiftForConvertUshortInByteArray) + message.Data[1]);

        AddReferenceVoltageRow(result);
    }

    /// <summary>
    /// Decodes the two-byte reply to the read issued by ClearLedCurrentTable.
    /// </summary>
    private void MessageHandleDataLocationMemory10To50(CommunicationMessage message)
    {
        ushort result = (ushort)((message.Data[0] << BitShiftForConvertUshortInByteArray) + message.Data[1]);

        AddCalibratedLedCurrentRow(result);
    }

    /// <summary>
    /// Single CRC byte; the three CRC handlers differ only in which row they fill.
    /// </summary>
    private void MessageHandleDataLocationMemoryCrc(CommunicationMessage message)
    {
        AddConfigurationCrcRow(message.Data[0]);
    }

    private void MessageHandleDataLocationMemoryCrc10To50Offset(CommunicationMessage message)
    {
        AddOffset10To50CrcRow(message.Data[0]);
    }

    private void MessageHandleDataLocationMemoryCrc60To100Offset(CommunicationMessage message)
    {
        AddOffset60To100CrcRow(message.Data[0]);
    }
}
