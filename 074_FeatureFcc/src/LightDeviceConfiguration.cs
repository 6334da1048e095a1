using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Represents the feature class for configuring FCC mode on a light device.
/// </summary>
internal class LightDeviceConfiguration : FccFeatureScript
{
    /// <summary>
    /// Channel and light level limits of the test mode: the ranges the script accepts.
    /// </summary>
    internal const byte ZigBeeMinChannel = (byte)ZigbeeChannelRange.LowestZigbeeChannel;
    internal const byte ZigBeeMaxChannel = (byte)ZigbeeChannelRange.HighestZigbeeChannel;
    internal const byte LightLevel_Min = (byte)LightLevelRange.LowestLightLevel;
    internal const byte LightLevelMax = (byte)LightLevelRange.HighestLightLevel;

    /// <summary>
    /// The default channel and the transmit power levels of the test mode. No file holds their
    /// numbers, so reading one ends the job with a NotSupportedException naming it.
    /// </summary>
    internal static byte ZigBeeDefaultChannel => throw new System.NotSupportedException("LightDeviceConfiguration.ZigBeeDefaultChannel");
    internal static byte LowTxPower => throw new System.NotSupportedException("LightDeviceConfiguration.LowTxPower");
    internal static byte HighTxPower => throw new System.NotSupportedException("LightDeviceConfiguration.HighTxPower");
    internal static byte TxPowerMax => throw new System.NotSupportedException("LightDeviceConfiguration.TxPowerMax");

    /// <summary>
    /// The last value of each test-mode field, keyed by its memory offset.
    /// </summary>
    private readonly Dictionary<byte, byte> _writeValuesForCrcCalculation;

    /// <summary>
    /// Initializes a new instance of the <see cref="LightDeviceConfiguration"/> class using the specified communication manager.
    /// </summary>
    /// <param name="commManager">Communication manager for the communication with the device.</param>
    public LightDeviceConfiguration(ICommunicationManager commManager)
        : base(commManager)
    {
        // This caches the last value read from or written to each test-mode field, keyed by its
        // memory offset. The checksum in WriteFccCrc is computed from these cached values. Each
        // entry starts at 0x00 until a read or a set replaces it.
        _writeValuesForCrcCalculation = new Dictionary<byte, byte>
                                        {
                                            {(byte)MemoryOffsets.FccEnableFlag, 0x00},
                                            {(byte)MemoryOffsets.FccTestId, 0x00},
                                            {(byte)MemoryOffsets.ZigBeeChannel, 0x00},
                                            {(byte)MemoryOffsets.TxPowerRequestOrConfiguration, 0x00},
                                            {(byte)MemoryOffsets.LightLevel, 0x00}
                                        };
    }

    /// <summary>
    /// Returns which memory bank this Feature Class is using.
    /// </summary>
    /// <returns>The list of memory banks used.</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // Every read and write in this class targets this single bank.
        return new List<ushort> {0x1030};
    }

    /// <summary>
    /// The process to read the current state of the FCC mode.
    /// </summary>
    /// <param name="node">Node that is to be targeted.</param>
    protected override void GetFccFromMasterDevice(NetworkNode node)
    {
        // Each field is read as one byte at its own offset within bank 0x1030.
        ReadMemoryBank(0x1030, (byte)MemoryOffsets.FccEnableFlag, 0x01, HandleFccEnabledResponse, node);
    }

    /// <summary>
    /// Callback to read the FCC enabled status from the device.
    /// </summary>
    /// <param name="message">The message from the device with the data.</param>
    protected override void HandleFccEnabledResponse(CommunicationMessage message)
    {
        // Only the exact value 0x01 counts as enabled. Any other byte is shown as disabled.
        var enabled = message.Data[0] == 0x01;

        // The raw byte is cached rather than the bool. This keeps the checksum input equal to what
        // the device actually holds, even if that is a value other than 0 or 1.
        _writeValuesForCrcCalculation[(byte)MemoryOffsets.FccEnableFlag] = message.Data[0];

        AddFccEnabledRow(enabled);
    }

    /// <summary>
    /// Sets the FCC enabled status on the device.
    /// </summary>
    /// <param name="enabledFcc">If the fcc should be enabled or disabled.</param>
    /// <param name="node">Node that is to be targeted.</param>
    protected override void WriteFccEnabled(bool enabledFcc, NetworkNode node)
    {
        byte enable = enabledFcc ? (byte)1 : (byte)0;
        // The cache is updated before the write is sent. A later checksum therefore already
        // includes the new flag, whether or not the write reached the device.
        _writeValuesForCrcCalculation[(byte)MemoryOffsets.FccEnableFlag] = enable;
        SetFccParamProcess((byte)MemoryOffsets.FccEnableFlag, enable, node);
    }

    /// <summary>
    /// Reads the FCC test ID from the device.
    /// </summary>
    /// <param name="node">Node that is to be targeted.</param>
    protected override void GetFccTestIdMasterFeatureByte(NetworkNode node)
    {
        ReadMemoryBank(0x1030, (byte)MemoryOffsets.FccTestId, 0x01, HandleFccTestIdResponse, node);
    }

    /// <summary>
    /// Callback to read the FCC test ID from the device.
    /// </summary>
    /// <param name="message">The message from the device which contains the data.</param>
    protected override void HandleFccTestIdResponse(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[(byte)MemoryOffsets.FccTestId] = message.Data[0];
        AddFccTestIdRow(message.Data[0]);
    }

    /// <summary>
    /// Sets the FCC mode test ID to the device.
    /// </summary>
    /// <param name="fccTestId">The FCC test ID to set.</param>
    /// <param name="node">Node that is to be targeted.</param>
    protected override void WriteFccTestId(byte fccTestId, NetworkNode node)
    {
        // The cache is updated before the write so the next checksum reflects the new test ID.
        _writeValuesForCrcCalculation[(byte)MemoryOffsets.FccTestId] = fccTestId;
        SetFccParamProcess((byte)MemoryOffsets.FccTestId, fccTestId, node);
    }

    /// <summary>
    /// Reads the ZigBee channel from the device.
    /// </summary>
    /// <param name="node">Node that is to be targeted.</param>
    protected override void ReadFccZigbeeChannel(NetworkNode node)
    {
        ReadMemoryBank(0x1030, (byte)MemoryOffsets.ZigBeeChannel, 0x01, HandleFccZigbeeChannelResponse, node);
    }
    /// <summary>
    /// Callback for the read operation of the ZigBee channel.
    /// </summary>
    /// <param name="message">Communication message received from the device.</param>
    protected override void HandleFccZigbeeChannelResponse(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[(byte)MemoryOffsets.ZigBeeChannel] = message.Data[0];
        AddFccZigbeeChannelRow(message.Data[0]);
    }

    /// <summary>
    /// Sets the ZigBee channel to the device.
    /// </summary>
    /// <param name="zigbeeChannel">ZigBee channel.</param>
    /// <param name="node">Node that is to be targeted.</param>
    protected override void WriteFccZigbeeChannel(byte zigbeeChannel, NetworkNode node)
    {
        // The channel byte is cached and written as given. No range check is applied here.
        _writeValuesForCrcCalculation[(byte)MemoryOffsets.ZigBeeChannel] = zigbeeChannel;
        SetFccParamProcess((byte)MemoryOffsets.ZigBeeChannel, zigbeeChannel, node);
    }

    /// <summary>
    /// Reads the TX power from the device.
    /// </summary>
    /// <param name="node">Node that is to be targeted.</param>
    protected override void ReadFccTxPower(NetworkNode node)
    {
        ReadMemoryBank(0x1030, (byte)MemoryOffsets.TxPowerRequestOrConfiguration, 0x01, HandleFccTxPowerResponse, node);
    }

    /// <summary>
    /// Callback for the read operation of the TX power.
    /// </summary>
    /// <param name="message">Communication message received from the device.</param>
    protected override void HandleFccTxPowerResponse(CommunicationMessage message)
    {

        _writeValuesForCrcCalculation[(byte)MemoryOffsets.TxPowerRequestOrConfiguration] = message.Data[0];
        AddFccTxPowerRow(message.Data[0]);
    }

    /// <summary>
    /// Sets the TX power to the device with the specified node.
    /// </summary>
    /// <param name="txPower">The new TX power value.</param>
    /// <param name="node">Node that is to be targeted.</param>
    protected override void WriteFccTxPowerChannelToMaster(byte txPower, NetworkNode node)
    {
        // The power byte is cached and written as given. No range check is applied here.
        _writeValuesForCrcCalculation[(byte)MemoryOffsets.TxPowerRequestOrConfiguration] = txPower;
        SetFccParamProcess((byte)MemoryOffsets.TxPowerRequestOrConfiguration, txPower, node);
    }

    /// <summary>
    /// Reads the light level from the device.
    /// </summary>
    /// <param name="node">Node that is to be targeted.</param>
    protected override void ReadFccLightLevel(NetworkNode node)
    {
        ReadMemoryBank(0x1030, (byte)MemoryOffsets.LightLevel, 0x01, HandleFccLightLevelResponse, node);
    }

    /// <summary>
    /// Callback for the read operation of the light level.
    /// </summary>
    /// <param name="message">Communication message received from the device.</param>
    protected override void HandleFccLightLevelResponse(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[(byte)MemoryOffsets.LightLevel] = message.Data[0];
        AddFccLightLevelRow(message.Data[0]);
    }

    /// <summary>
    /// Sets the light level to the device.
    /// </summary>
    /// <param name="lightLevel">New light level.</param>
    /// <param name="node">Node that is to be targeted.</param>
    protected override void WriteFccLightLevel(byte lightLevel, NetworkNode node)
    {
        // The light level is cached before the write so the next checksum reflects it.
        _writeValuesForCrcCalculation[(byte)MemoryOffsets.LightLevel] = lightLevel;
        SetFccParamProcess((byte)MemoryOffsets.LightLevel, lightLevel, node);
    }

    /// <summary>
    /// Reads the CRC value from the device.
    /// </summary>
    /// <param name="node">Node that is to be targeted.</param>
    protected override void ReadFccCrc(NetworkNode node)
    {
        ReadMemoryBank(0x1030, (byte)MemoryOffsets.FccCrc, 0x01, HandleFccCrcResponse, node);
    }

    /// <summary>
    /// Callback for the read operation of the CRC value.
    /// </summary>
    /// <param name="message">Communication message received from the device.</param>
    protected override void HandleFccCrcResponse(CommunicationMessage message)
    {
        // The value read back is only displayed. It is not compared with a locally computed
        // checksum and not stored in the cache.
        AddFccCrcRow(message.Data[0]);
    }

    /// <summary>
    /// Calculates the CRC value and writes the value to the device.
    /// </summary>
    /// <param name="node">Node that is to be targeted.</param>
    protected override void WriteFccCrc(NetworkNode node)
    {
        // The checksum covers only the five values cached here, not the device's current memory.
        // So every field should be read or set in this session before the checksum is written. Any
        // field left untouched still holds the 0x00 seed from the constructor, and the result is
        // built from that.
        var crc = Calculation.CalculateCheckSum(_writeValuesForCrcCalculation.Values.ToArray());

        // The checksum goes to its own offset in the same bank, through the same unlock, write and
        // lock sequence.
        SetFccParamProcess((byte)MemoryOffsets.FccCrc, crc, node);
    }

    /// <summary>
    /// This writes one byte into bank 0x1030 and wraps the write in an unlock and a lock. The bank
    /// is unlocked before the write and locked again after it. Every setter in this class goes
    /// through here, so each single-field change is its own unlock, write and lock cycle.
    /// </summary>
    private void SetFccParamProcess(byte addressToWriteTo, byte valueToWrite, NetworkNode node)
    {
        // The unlock has to come before WriteMemoryBank. The lock after the write returns the bank
        // to its locked state once the single byte is stored.
        UnlockMemoryBank(0x1030, node);

        const ushort memBank = 0x1030;

        WriteMemoryBank(memBank, addressToWriteTo, new[] {valueToWrite}, node);
        LockMemoryBank(0x1030, node);
    }
}
