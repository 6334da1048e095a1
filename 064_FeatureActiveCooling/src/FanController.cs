using System;
using System.Collections.Generic;
using CommLayerInterface;
using FeatureGenerics;
using CommLayer;
using NetworkLayout;

/// <summary>
/// Defines device layer functions of Active Cooling feature
/// </summary>
class FanController : ActiveCoolingScript
{
    /// <summary>
    /// The last fan temperature and level replies; a level reply adds both as one point.
    /// </summary>
    private int _fanTemp;
    private int _fanLevel;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="commManager"> Reference to communication manager warpper class</param>
    internal FanController(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Device used memory banks.
    /// </summary>
    /// <returns></returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // The ACTIVE_COOLING bank is used for the configuration reads and writes, while the PCBA
        // bank is used by the poll reads of fan temperature and level.
        return new List<ushort> { (ushort)Banks.ACTIVE_COOLING, (ushort)Banks.PCBA };
    }

    /// <summary>
    /// Function to read the fan temp from the PCBA bank
    /// </summary>
    /// <param name="node">The device node. uses the device Unique ID to identify and differentiate between different devices.</param>
    protected override void PollFanTemperatureBank(NetworkNode node)
    {
        // Read memory bank
        ReadMemoryBank((ushort)Banks.PCBA, (byte)PCBA_Addrs.FAN_TEMP, (byte)MemoryConstants.TWO_BYTES_ACCESS, MemoryBankReadPcbaFanTemp, node);
    }

    /// <summary>
    /// Function to read the fan level value from the PCBA bank
    /// </summary>
    /// <param name="node">The device node. uses the device Unique ID to identify and differentiate between different devices.</param>
    protected override void PollFanLevelBank(NetworkNode node)
    {
        // Read memory bank
        ReadMemoryBank((ushort)Banks.PCBA, (byte)PCBA_Addrs.FRAM_FAN_TEMP, (byte)MemoryConstants.TWO_BYTES_ACCESS, MemoryBankReadPcbaFanLevel, node);
    }

    /// <summary>
    /// Function to read the fan level and fan temp
    /// </summary>
    /// <param name="node">The device node. uses the device Unique ID to identify and differentiate between different devices.</param>
    protected override void PollStartPoint(NetworkNode node)
    {
        // Read memory banks
        ReadMemoryBank((ushort)Banks.ACTIVE_COOLING, (byte)PCBA_Addrs.FAN_TEMP, (byte)MemoryConstants.TWO_BYTES_ACCESS, ProcessFanMessage, node);
        // The temperature read is issued before the level read because the shared callback only
        // pushes to the UI when the level reply arrives, and it uses whatever temperature was last
        // stored.
        ReadMemoryBank((ushort)Banks.ACTIVE_COOLING, (byte)PCBA_Addrs.EEPROM_FAN_LEVEL, (byte)MemoryConstants.SINGLE_BYTE_ACCESS, ProcessFanMessage, node);
    }

    /// <summary>
    /// Function to read the fan temp and fan level
    /// </summary>
    /// <param name="node">The device node. uses the device Unique ID to identify and differentiate between different devices.</param>
    protected override void PollMaxPoint(NetworkNode node)
    {
        // Read memory banks
        ReadMemoryBank((ushort)Banks.ACTIVE_COOLING, (byte)PCBA_Addrs.FRAM_FAN_TEMP, (byte)MemoryConstants.TWO_BYTES_ACCESS, ProcessAlternateFanMessage, node);
        // The temperature read is queued first for the same reason: ProcessAlternateFanMessage
        // stores the temperature and shows it only when the level reply arrives.
        ReadMemoryBank((ushort)Banks.ACTIVE_COOLING, (byte)PCBA_Addrs.PCBA_FAN_LEVEL, (byte)MemoryConstants.SINGLE_BYTE_ACCESS, ProcessAlternateFanMessage, node);
    }

    /// <summary>
    /// Function to read the fan level from FRAM
    /// </summary>
    /// <param name="node">The device node. uses the device Unique ID to identify and differentiate between different devices.</param>
    protected override void PollFanLevelStatus(NetworkNode node)
    {
        // Read memory bank
        ReadMemoryBank((ushort)Banks.ACTIVE_COOLING, (byte)PCBA_Addrs.FRAM_FAN_LEVEL, (byte)MemoryConstants.SINGLE_BYTE_ACCESS, ProcessMessage, node);
    }

    /// <summary>
    /// Function to set fan temperature and level
    /// </summary>
    /// <param name="fanTemp">The device fan temp value</param>
    /// <param name="fanLevel">The device fan level value</param>
    /// <param name="node">The device node. uses the device Unique ID to identify and differentiate between different devices.</param>
    protected override void WriteStartPoint(int fanTemp, int fanLevel, NetworkNode node)
    {
        // Both conversions run before the unlock, so a fan level outside 0 to 255 throws an
        // OverflowException while the bank is still locked and nothing has been written.
        byte newValue = Convert.ToByte(fanLevel);

        // A fan temperature outside 0 to 65535 throws here, also before any write. For example,
        // 300 gives the bytes 0x2C, 0x01, and reversing them sends 0x01, 0x2C with the high byte
        // first.
        byte[] valueBytes = BitConverter.GetBytes(Convert.ToUInt16(fanTemp));

        // reverse byte values, as endian is different for BitConverter.GetBytes(), which returns little endian
        Array.Reverse(valueBytes);

        // Unlock factory mode
        UnlockMemoryBank((ushort)Banks.ACTIVE_COOLING, node);

        // Write memory bank, 2 bytes access for fan temp
        WriteMemoryBank((ushort)Banks.ACTIVE_COOLING, (byte)PCBA_Addrs.FAN_TEMP, valueBytes, node);

        // Write memory bank, single byte access for fan level
        byte[] levelBytes = new byte[(byte)MemoryConstants.SINGLE_BYTE_ACCESS];
        // The level occupies the single byte of a one-byte buffer, which matches the single-byte
        // access size of the level address.
        levelBytes[(byte)MemoryConstants.DATA_ARRAY_LOW_BYTE_LOCATION] = newValue;
        WriteMemoryBank((ushort)Banks.ACTIVE_COOLING, (byte)PCBA_Addrs.EEPROM_FAN_LEVEL, levelBytes, node);

        // Lock factory mode
        LockMemoryBank((ushort)Banks.ACTIVE_COOLING, node);
    }

    /// <summary>
    /// Function to set fan temperature and level
    /// </summary>
    /// <param name="fanTemp">The device fan temp value</param>
    /// <param name="fanLevel">The device fan level value</param>
    /// <param name="node">The device node. uses the device Unique ID to identify and differentiate between different devices.</param>
    protected override void WriteMaxPoint(int fanTemp, int fanLevel, NetworkNode node)
    {
        // As in WriteFanConfiguration, the conversions come first so that out-of-range input
        // throws before the bank is unlocked.
        byte newValue = Convert.ToByte(fanLevel);

        // The temperature is sent high byte first, just as in WriteFanConfiguration. Only the
        // target addresses differ: FRAM_FAN_TEMP and PCBA_FAN_LEVEL.
        byte[] valueBytes = BitConverter.GetBytes(Convert.ToUInt16(fanTemp));

        // reverse byte values, as endian is different for BitConverter.GetBytes(), which returns little endian
        Array.Reverse(valueBytes);

        // Unlock factory mode
        UnlockMemoryBank((ushort)Banks.ACTIVE_COOLING, node);

        // Write memory bank, 2 bytes access for fan temp
        WriteMemoryBank((ushort)Banks.ACTIVE_COOLING, (byte)PCBA_Addrs.FRAM_FAN_TEMP, valueBytes, node);

        // Write memory bank, single byte access for fan level
        byte[] levelBytes = new byte[(byte)MemoryConstants.SINGLE_BYTE_ACCESS];
        // This is a one-byte buffer for the single-byte level address.
        levelBytes[(byte)MemoryConstants.DATA_ARRAY_LOW_BYTE_LOCATION] = newValue;
        WriteMemoryBank((ushort)Banks.ACTIVE_COOLING, (byte)PCBA_Addrs.PCBA_FAN_LEVEL, levelBytes, node);

        // Lock factory mode
        LockMemoryBank((ushort)Banks.ACTIVE_COOLING, node);
    }

    /// <summary>
    /// Function to set the fan level
    /// </summary>
    /// <param name="fanLevel">The device fan level value</param>
    /// <param name="node">The device node. uses the device Unique ID to identify and differentiate between different devices.</param>
    protected override void WriteMinLevel(int fanLevel, NetworkNode node)
    {
        // A level outside 0 to 255 throws here, before the unlock, so the bank is not left open.
        byte newValue = Convert.ToByte(fanLevel);

        // Unlock factory mode
        UnlockMemoryBank((ushort)Banks.ACTIVE_COOLING, node);

        // Write memory bank, single byte access for fan level
        byte[] levelBytes = new byte[(byte)MemoryConstants.SINGLE_BYTE_ACCESS];
        levelBytes[(byte)MemoryConstants.DATA_ARRAY_LOW_BYTE_LOCATION] = newValue;
        WriteMemoryBank((ushort)Banks.ACTIVE_COOLING, (byte)PCBA_Addrs.FRAM_FAN_LEVEL, levelBytes, node);

        // Lock factory mode
        LockMemoryBank((ushort)Banks.ACTIVE_COOLING, node);
    }

    #region Memory Bank reads
    /// <summary>
    /// Parse the device fan temp value and call UI to update.
    /// </summary>
    /// <param name="message">The read memory bank the reply.</param>
    protected override void ProcessAlternateFanMessage(CommunicationMessage message)
    {
        // Get the correct message with correct memory bank and addr, this callback is also trigger for fan level
        foreach (byte addr in new byte[] { (byte)PCBA_Addrs.FRAM_FAN_TEMP })
        {
            // The temperature reply only updates _fanTemp. The UI is not refreshed until the
            // matching level reply arrives.
            if (message.Addr == addr)
            {
                // Get the fan temp
                _fanTemp = (message.Data[(byte)MemoryConstants.DATA_ARRAY_LOW_BYTE_LOCATION] << 8) +
                            message.Data[(byte)MemoryConstants.DATA_ARRAY_HIGH_BYTE_LOCATION];
                // This returns so that a temperature reply never reaches the level branch below.
                return;
            }
        }

        // Get the correct message with correct memory bank and addr, this callback is also trigger for fan temp
        foreach (byte addr in new byte[] { (byte)PCBA_Addrs.PCBA_FAN_LEVEL })
        {
            if (message.Addr == addr)
            {
                // The level comes from a single-byte read, so only one data byte is used. Any
                // other address falls through both loops and is ignored.
                _fanLevel = message.Data[(byte)MemoryConstants.DATA_ARRAY_LOW_BYTE_LOCATION];

                // Update fan temp and level on the UI
                AddMaxPointData(_fanTemp, _fanLevel);
                // The UI gets the newly read level together with the most recently stored
                // temperature. If no temperature reply has arrived yet, that is the field's
                // earlier value.
                break;
            }
        }
    }

    /// <summary>
    /// Parse the device fan temp value and call UI to update.
    /// </summary>
    /// <param name="message">The read memory bank the reply.</param>
    protected override void ProcessFanMessage(CommunicationMessage message)
    {
        // Get the correct message with correct memory bank and addr, this callback is also trigger for fan level
        foreach (byte addr in new byte[]{ (byte)PCBA_Addrs.FAN_TEMP })
        {
            // Same pattern as the alternate handler, but keyed on the FAN_TEMP and
            // EEPROM_FAN_LEVEL addresses.
            if (message.Addr == addr)
            {
                // Get the fan temp
                _fanTemp = (message.Data[(byte)MemoryConstants.DATA_ARRAY_LOW_BYTE_LOCATION] << 8) + 
                            message.Data[(byte)MemoryConstants.DATA_ARRAY_HIGH_BYTE_LOCATION];
                // This returns early, so only the level reply triggers the UI update.
                return;
            }
        }

        // Get the correct message with correct memory bank and addr, this callback is also trigger for fan temp
        foreach (byte addr in new byte[] { (byte)PCBA_Addrs.EEPROM_FAN_LEVEL })
        {
            if (message.Addr == addr)
            {
                // The level reply passes both values to the UI, so the temperature shown is the
                // last one stored in _fanTemp.
                _fanLevel = message.Data[(byte)MemoryConstants.DATA_ARRAY_LOW_BYTE_LOCATION];

                // Update fan temp and level on the UI
                AddStartPointData(_fanTemp, _fanLevel);
                break;
            }
        }
    }

    /// <summary>
    /// Parse the device fan level value and call UI to update.
    /// </summary>
    /// <param name="message">The read memory bank the reply.</param>
    protected override void ProcessMessage(CommunicationMessage message)
    {
        // Only one byte is read for the FRAM fan level, so the value is always between 0 and 255.
        AddMinPointData((int)message.Data[(byte)MemoryConstants.DATA_ARRAY_LOW_BYTE_LOCATION]);
    }

    #endregion
    #region UI Interfaces
    /// <summary>
    /// Parse the PCBA fan temp value and call UI to update.
    /// </summary>
    /// <param name="message">The read memory bank the reply.</param>
    private void MemoryBankReadPcbaFanTemp(CommunicationMessage message)
    {
        // The byte at the LOW location is taken as the most significant byte, which matches the
        // reversed order used when writing. For example, 0x01 and 0x2C give 300.
        int fanTemp = (message.Data[(byte)MemoryConstants.DATA_ARRAY_LOW_BYTE_LOCATION] << 8) +
                      message.Data[(byte)MemoryConstants.DATA_ARRAY_HIGH_BYTE_LOCATION];
        AddBetaPointData(fanTemp);
    }

    /// <summary>
    /// Parse the PCBA fan level value and call UI to update.
    /// </summary>
    /// <param name="message">The read memory bank the reply.</param>
    private void MemoryBankReadPcbaFanLevel(CommunicationMessage message)
    {
        // The PCBA fan level is decoded as a two-byte value in the same byte order, because it is
        // read with two-byte access.
        int fanLevel = (message.Data[(byte)MemoryConstants.DATA_ARRAY_LOW_BYTE_LOCATION] << 8) +
                       message.Data[(byte)MemoryConstants.DATA_ARRAY_HIGH_BYTE_LOCATION];
        AddResistancePointData(fanLevel);
    }
    #endregion

}
