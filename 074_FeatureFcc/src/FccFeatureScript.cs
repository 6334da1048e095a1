using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System;
using System.Data;
using System.Linq;
using Utility;

/// <summary>
/// The script is a container of general purpose supporting and user facing functions. 
/// </summary>
internal abstract class FccFeatureScript : FeatureScript
{
    /// <summary>
    /// Enumeration for allowable light level at device
    /// </summary>
    protected enum LightLevelRange : byte
    {
        LowestLightLevel = 0x00,
        /// <summary>
        /// 0xFE is the top of the allowed range, so 0xFF is rejected by SetFccLightLevel.
        /// </summary>
        HighestLightLevel = 0xFE
    }

    /// <summary>
    /// Enumeration for fcc test at master feature devices
    /// </summary>
    private enum FccTestKind : byte
    {
        /// <summary>
        /// Modulation test
        /// </summary>
        ModulatedTest = 1,

        /// <summary>
        /// Unmodulation test
        /// </summary>
        UnmodulatedTest = 2,

        /// <summary>
        /// Receive only test
        /// </summary>
        ReceiveOnlyTest = 3,

        /// <summary>
        /// Light output test
        /// </summary>
        LightOutputTest = 4,
    }

    /// <summary>
    /// Enumeration for zigbee channel at master feature devices
    /// </summary>
    protected enum ZigbeeChannelRange : byte
    {
        /// <summary>
        /// These bounds are the IEEE 802.15.4 2.4 GHz channels and are checked inclusively.
        /// </summary>
        LowestZigbeeChannel = 11,
        HighestZigbeeChannel = 26
    }

    /// <summary>
    /// Constructor of the Class
    /// </summary>
    protected FccFeatureScript(ICommunicationManager commManager)
        : base(commManager)
    {            
        // Add Fcc data
        AddFccFeatureData(FeatureSet.Fcc.Enabled, typeof(bool));
        // These columns are typed int, but the Add...Row helpers pass a byte. ADO.NET converts the
        // value to the column type when the row is added.
        AddFccFeatureData(FeatureSet.Fcc.TestId, typeof(int));
        AddFccFeatureData(FeatureSet.Fcc.ZigBeeChannel, typeof(int));
        AddFccFeatureData(FeatureSet.Fcc.TxPower, typeof(int));
        AddFccFeatureData(FeatureSet.Fcc.LightLevel, typeof(int));
        AddFccFeatureData(FeatureSet.Fcc.Crc, typeof(int));
    }

    #region FccEnable

    /// <summary>
    /// Read and write share the Enabled table. Clearing before queuing means that only rows from
    /// the latest request's response are seen.
    /// </summary>
    internal void RequestFccEnabled(NetworkNode node) 
    {
        //Clear data
        FeatureData[FeatureSet.Fcc.Enabled].Clear();

        //Get from device
        QueueAction(() => GetFccFromMasterDevice(node), FeatureSet.Fcc.Enabled, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Clear runs when the write is queued, not when it executes, so the table is empty until the
    /// response handler adds a row.
    /// </summary>
    internal void SetFccEnabled(bool enabledFcc, NetworkNode node)
    {
        //Clear
        FeatureData[FeatureSet.Fcc.Enabled].Clear();

        ////Queue to set Fcc
        QueueAction(() => WriteFccEnabled(enabledFcc, node), FeatureSet.Fcc.Enabled, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Get the fcc configureation from master device
    /// </summary>
    /// <param name="node"></param>
    protected abstract void GetFccFromMasterDevice(NetworkNode node);

    /// <summary>
    /// Reply the Fcc frame
    /// </summary>
    /// <param name="message"></param>
    protected abstract void HandleFccEnabledResponse(CommunicationMessage message);

    /// <summary>
    /// Set the fcc configureation to master device
    /// </summary>
    /// <param name="enabledFcc"></param>
    /// <param name="node"></param>
    protected abstract void WriteFccEnabled(bool enabledFcc, NetworkNode node);

    #endregion
  
    #region FccTestId

    /// <summary>
    /// Get FccTestId
    /// </summary>
    /// <param name="node"></param>
    internal void RequestFccTestId(NetworkNode node)
    {
        // Clearing first drops the previous result, so readers never mistake an old test id for
        // the reply to this request.
        FeatureData[FeatureSet.Fcc.TestId].Clear();
        QueueAction(() => GetFccTestIdMasterFeatureByte(node), FeatureSet.Fcc.TestId, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Get FccTestId
    /// </summary>
    /// <param name="node"></param>
    protected abstract void GetFccTestIdMasterFeatureByte(NetworkNode node);

    /// <summary>
    /// Set FccTestId to Device
    /// </summary>
    /// <param name="fccTestId"></param>
    /// <param name="node"></param>
    internal void SetFccTestId(int fccTestId, NetworkNode node)
    {
        var fccTestIdByte = ConvertToByte(fccTestId, nameof(fccTestId));

        // Only the four test kinds are accepted; the check runs before the Clear, so a rejected
        // test id leaves the table's rows untouched.
        if (!IsAllEnum((FccTestKind)fccTestIdByte, FccTestKind.ModulatedTest, FccTestKind.UnmodulatedTest,
                FccTestKind.ReceiveOnlyTest, FccTestKind.LightOutputTest))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                  nameof(fccTestId),
                                                  $"{(int)FccTestKind.ModulatedTest} - {(int)FccTestKind.LightOutputTest}"));
        }

        FeatureData[FeatureSet.Fcc.TestId].Clear();
        QueueAction(() => WriteFccTestId(fccTestIdByte, node), FeatureSet.Fcc.TestId, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Reply the FccTestId frame
    /// </summary>
    /// <param name="message"></param>
    protected abstract void HandleFccTestIdResponse(CommunicationMessage message);

    /// <summary>
    /// Set FccTestId
    /// </summary>
    /// <param name="fccTestId"></param>
    /// <param name="node"></param>
    protected abstract void WriteFccTestId(byte fccTestId, NetworkNode node);

    #endregion

    #region ZigBee Channel

    /// <summary>
    /// Get ZigBeeChannel Data of Device
    /// </summary>
    /// <param name="node"></param>
    internal void RequestFccZigbeeChannel(NetworkNode node)
    {
        // Clear happens at queue time, so the table stays empty until the response arrives.
        FeatureData[FeatureSet.Fcc.ZigBeeChannel].Clear();
        QueueAction(() => ReadFccZigbeeChannel(node), FeatureSet.Fcc.ZigBeeChannel, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Set ZigBeeChannel Data to Device
    /// </summary>
    /// <param name="zigbeeChannel"></param>
    /// <param name="node"></param>
    internal void SetFccZigbeeChannel(int zigbeeChannel, NetworkNode node)
    {
        // The bounds are copied into a byte array so the same values feed IsInRange and the
        // BitConverter text in the error message.
        byte[] ZigBeechannelByteList =
            {
            (byte)ZigbeeChannelRange.LowestZigbeeChannel,
            (byte)ZigbeeChannelRange.HighestZigbeeChannel
        };

        // Check Zigbee channel
        var zigbeeChannelByte = ConvertToByte(zigbeeChannel, nameof(zigbeeChannel));

        // The check is inclusive at both ends, so 11 and 26 pass and 10 or 27 throw. It runs
        // before the Clear below, so a rejected channel leaves the table's current rows untouched.
        if (!IsInRange(zigbeeChannelByte, ZigBeechannelByteList[0], ZigBeechannelByteList[1]))
        {
            // The range in the message is printed by BitConverter as hyphenated hex of the two
            // bounds, so channels 11 and 26 appear as "0B-1A".
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                  $"{nameof(zigbeeChannel)} : {zigbeeChannel.ToString(StringResources.LookupString(37430))}{StringResources.LookupString(37419)}",
                                                  $"{nameof(zigbeeChannelByte)} : " + BitConverter.ToString(ZigBeechannelByteList)));
        }

        //Clear
        FeatureData[FeatureSet.Fcc.ZigBeeChannel].Clear();
            
        // The lambda captures the already validated byte, so the write runs later with a value
        // that has passed the channel check.
        QueueAction(() => WriteFccZigbeeChannel(zigbeeChannelByte, node), FeatureSet.Fcc.ZigBeeChannel, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Read Zigbee channel from master
    /// </summary>
    /// <param name="node"></param>
    protected abstract void ReadFccZigbeeChannel(NetworkNode node);

    /// <summary>
    /// Reply the ZigbeeChannel frame
    /// </summary>
    /// <param name="message"></param>
    protected abstract void HandleFccZigbeeChannelResponse(CommunicationMessage message);


    /// <summary>
    /// Write Zigbee channel to master
    /// </summary>
    /// <param name="zigbeeChannel"></param>
    /// <param name="node"></param>
    protected abstract void WriteFccZigbeeChannel(byte zigbeeChannel, NetworkNode node);

    #endregion

    #region FccTxPower

    /// <summary>
    /// Get Tx power 
    /// </summary>
    /// <param name="node"></param>
    internal void RequestFccTxPower(NetworkNode node)
    {
        // Clearing first drops any earlier tx power result.
        FeatureData[FeatureSet.Fcc.TxPower].Clear();
        QueueAction(() => ReadFccTxPower(node), FeatureSet.Fcc.TxPower, ReadWriteStatus.Read, node);
    }
    
    /// <summary>
    /// Set Tx power
    /// </summary>
    /// <param name="txPower"></param>
    /// <param name="node"></param>
    internal void SetFccTxPower(int txPower, NetworkNode node)
    {
        //Check tx power
        var txPowerByte = ConvertToByte(txPower, nameof(txPower));              

        // The table is emptied only after the conversion has succeeded, so an overflowing tx power
        // keeps the old rows.
        FeatureData[FeatureSet.Fcc.TxPower].Clear();

        // Tx power is limited only by the byte conversion, so any value from 0 to 255 is queued.
        QueueAction(() => WriteFccTxPowerChannelToMaster(txPowerByte, node), FeatureSet.Fcc.TxPower, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Get Tx power from master
    /// </summary>
    /// <param name="node"></param>
    protected abstract void ReadFccTxPower(NetworkNode node);

    /// <summary>
    /// Reply the FccTxPower frame
    /// </summary>
    /// <param name="message"></param>
    protected abstract void HandleFccTxPowerResponse(CommunicationMessage message);

    /// <summary>
    /// Set Tx power to master
    /// </summary>
    /// <param name="txPower"></param>
    /// <param name="node"></param>
    protected abstract void WriteFccTxPowerChannelToMaster(byte txPower, NetworkNode node);

    #endregion

    #region LightLevel

    /// <summary>
    /// Get light level data from master
    /// </summary>
    /// <param name="node"></param>
    internal void RequestFccLightLevel(NetworkNode node)
    {
        // Clearing first drops any earlier light level result.
        FeatureData[FeatureSet.Fcc.LightLevel].Clear();
        QueueAction(() => ReadFccLightLevel(node), FeatureSet.Fcc.LightLevel, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Set light level data to master
    /// </summary>
    /// <param name="lightLevel"></param>
    /// <param name="node"></param>
    internal void SetFccLightLevel(int lightLevel, NetworkNode node)
    {
        var lightLevelByteList = new byte[]  { (byte)LightLevelRange.LowestLightLevel, 
                                               (byte)LightLevelRange.HighestLightLevel };

        //Check LightLevel
        var lightLevelByte = ConvertToByte(lightLevel, nameof(lightLevel));
        // Inclusive check, so 0 through 254 pass. A value of 255 survives the byte conversion but
        // fails here, and the table keeps its rows because Clear comes after.
        if (!IsInRange(lightLevelByte, lightLevelByteList[0], lightLevelByteList[1]))
        {
            // The range is shown twice: as decimal from the enum values ("0 - 254") and as hex
            // from the byte array ("00-FE").
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                  $"{nameof(lightLevel)} : {lightLevel.ToString(StringResources.LookupString(37828))} ({(int)LightLevelRange.LowestLightLevel} - {(int)LightLevelRange.HighestLightLevel})",
                                                  BitConverter.ToString(lightLevelByteList)));
        }

        // Clear
        FeatureData[FeatureSet.Fcc.LightLevel].Clear();

        // Set
        QueueAction(() => WriteFccLightLevel(lightLevelByte, node), FeatureSet.Fcc.LightLevel, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Get light level
    /// </summary>
    /// <param name="node"></param>
    protected abstract void ReadFccLightLevel(NetworkNode node);

    /// <summary>
    /// Reply the FccLightLevel frame
    /// </summary>
    /// <param name="message"></param>
    protected abstract void HandleFccLightLevelResponse(CommunicationMessage message);

    /// <summary>
    /// Set light level
    /// </summary>
    /// <param name="lightLevel"></param>
    /// <param name="node"></param>
    protected abstract void WriteFccLightLevel(byte lightLevel, NetworkNode node);

    #endregion

    #region CRC

    /// <summary>
    /// Get crc from master
    /// </summary>
    /// <param name="node"></param>
    internal void RequestFccCrc(NetworkNode node)
    {
        // Read and reset share the Crc table, and either one empties it before queuing.
        FeatureData[FeatureSet.Fcc.Crc].Clear();
        QueueAction(() => ReadFccCrc(node), FeatureSet.Fcc.Crc, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Reset crc at master
    /// </summary>
    /// <param name="node"></param>
    internal void ResetFccCrc(NetworkNode node)
    {
        // Clear
        FeatureData[FeatureSet.Fcc.Crc].Clear();

        // Set
        QueueAction(() => WriteFccCrc(node), FeatureSet.Fcc.Crc, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Get Fcc Crc
    /// </summary>
    /// <param name="node"></param>
    protected abstract void ReadFccCrc(NetworkNode node);

    /// <summary>
    /// Reply the FccCrc frame
    /// </summary>
    /// <param name="message"></param>
    protected abstract void HandleFccCrcResponse(CommunicationMessage message);

    /// <summary>
    /// Set Fcc Crc
    /// </summary>
    /// <param name="node"></param>
    protected abstract void WriteFccCrc(NetworkNode node);

#endregion

    #region Private function
    /// <summary>
    /// Method to add a row to the fcc enabled table
    /// </summary>
    /// <param name="enableFcc"></param>
    protected void AddFccEnabledRow(bool enableFcc) 
    {
        // Rows are appended, never replaced. Only the Clear in the request methods keeps the table
        // to one result per request, and a second response would add a second row.
        FeatureData[FeatureSet.Fcc.Enabled].Rows.Add(enableFcc);
    }

    /// <summary>
    /// Method to add a row to the fcc test id table
    /// </summary>
    /// <param name="fccTestId"></param>
    protected void AddFccTestIdRow(byte fccTestId)
    {
        // The byte is stored in the int column of the TestId table.
        FeatureData[FeatureSet.Fcc.TestId].Rows.Add(fccTestId);
    }

    /// <summary>
    /// Method to add a row to the zigbee channel table
    /// </summary>
    /// <param name="zigbeeChannel"></param>
    protected void AddFccZigbeeChannelRow(byte zigbeeChannel)
    {
        FeatureData[FeatureSet.Fcc.ZigBeeChannel].Rows.Add(zigbeeChannel);
    }

    /// <summary>
    /// Method to add a row to the tx power table
    /// </summary>
    /// <param name="txPower"></param>
    protected void AddFccTxPowerRow(byte txPower)
    {
        FeatureData[FeatureSet.Fcc.TxPower].Rows.Add(txPower);
    }

    /// <summary>
    /// Method to add a row to the light level table
    /// </summary>
    /// <param name="lightLevel"></param>
    protected void AddFccLightLevelRow(byte lightLevel)
    {
        FeatureData[FeatureSet.Fcc.LightLevel].Rows.Add(lightLevel);
    }

    /// <summary>
    /// Method to add a row to the crc table
    /// </summary>
    /// <param name="crcValue"></param>
    protected void AddFccCrcRow(byte crcValue)
    {
        // The byte is stored in the int column of the Crc table.
        FeatureData[FeatureSet.Fcc.Crc].Rows.Add(crcValue);
    }

    /// <summary>
    /// Method to add datatable
    /// </summary>
    /// <param name="datatableNameFromFeature"></param>
    /// <param name="dataColumnType"></param>
    void AddFccFeatureData(string datatableNameFromFeature, Type dataColumnType)
    {
        // Each table is registered under the same name it carries, so FeatureData lookups and
        // DataTable.TableName agree.
        FeatureData.Add(datatableNameFromFeature, GetDataTable(datatableNameFromFeature, dataColumnType));
    }

    /// <summary>
    /// Method to create dataTable
    /// </summary>
    /// <param name="datatableNameFromFeature"></param>
    /// <param name="dataColumnType"></param>
    DataTable GetDataTable(string datatableNameFromFeature, Type dataColumnType)
    {
        var dataTable = new DataTable(datatableNameFromFeature);
        // The single column shares the table's name, so Rows.Add with one value fills it.
        dataTable.Columns.Add(datatableNameFromFeature, dataColumnType);
        return dataTable;
    }

    /// <summary>
    /// Method to check data whether between low and high
    /// </summary>
    /// <param name="item"></param>
    /// <param name="low"></param>
    /// <param name="high"></param>
    /// <returns></returns>
    bool IsInRange(byte item, byte low, byte high) => item >= low && item <= high;

    /// <summary>
    /// Method to check data whether it belong set
    /// </summary>
    /// <param name="item"></param>
    /// <param name="set"></param>
    /// <returns></returns>
    bool IsAllEnum<T>(T item, params T[] set) => set.Contains(item);

    /// <summary>
    /// Convert a integer to byte and capture exception if the value overflow a byte value.
    /// </summary>
    /// <param name="convertFrom">Integer object value to convert</param>
    /// <param name="nameOfParameter">pass in a whatever name you'd like to identify to the value (usually the name of parameter)</param>
    /// <returns></returns>
    byte ConvertToByte(int convertFrom, string nameOfParameter)
    {
        try
        {
            // Convert.ToByte throws OverflowException for anything below 0 or above 255, for
            // example -1 or 256. Every setter calls this before any range check.
            return Convert.ToByte(convertFrom);
        }
        catch (OverflowException oe)
        {
            // Overflow is rethrown as ArgumentException with the OverflowException kept as the
            // inner exception. Out-of-byte input and out-of-range input therefore both surface as
            // ArgumentException.
            throw new ArgumentException(
                string.Format(StringResources.LookupString(37883), convertFrom, nameOfParameter), StringResources.LookupString(37771), oe);
        }
    }
    #endregion
}
