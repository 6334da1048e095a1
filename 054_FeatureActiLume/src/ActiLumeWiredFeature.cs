/*
 * Reads and writes a lighting controller's general and night-mode settings through two device
 * memory banks, with a DataTable for each group. The public-facing Read and Set methods reset the
 * matching table and queue a lambda on the base class with the target node. Read lambdas request
 * single memory entries; each reply comes back through a parse callback, which fills a shared read
 * buffer and appends one table row once the last field arrives. Write lambdas unlock the bank,
 * write each field, send a command entry and lock the bank again, in that order.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureActiLume;
using FeatureActiLume.Scripts;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System.Data;
using Utility;

internal class ActiLumeWiredFeature : FeatureGenerics.Scripts.FeatureScript
{
    #region Variables & Constants declaration
    private const ushort CONTROLS_COMMAND_ENTRY_MB = 0x643D;
    private const byte AREA_LIGHTING_CONTROL_SYSTEM_SETTINGS_CMD = (byte)111;
    private const byte CONTROLS_DYNAMIC_SETTINGS = (byte)107;
    private const ushort FEATURE_MB = 25663;
    private const byte REGION = 4;
    private const byte APPLICATION_MODE = 5;
    private const byte CALIBRATED_SETPOINT = 6;
    private const byte IR_GROUP_ADDR = 9;
    private const byte OCCUPANCY_SHARING = 10;
    private const byte CONFIGURATION = 11;
    private const byte PRESENCE_SENSOR_SENSITIVITY = 12;
    private const byte LOCAL_DAYLIGHT_SENSING = 14;
    private const byte LOCAL_PRESENCE_SENSING = 15;
    private const byte OUTPUT_CONFIGURATION = 17;
    private const byte DALI_OCCUPANCY_REPORTING = 18;
    private const ushort NIGHT_MODE_MB = 0x6407;
    private const byte NIGHT_MODE_HOLD_TIME = 4;
    private const byte NIGHT_MODE_PROLONG_TIME = 5;
    private const byte NIGHT_MODE_BACKGROUND_LEVEL = 6;
    /// <summary>
    /// Shared between ReadGeneralValues, which replaces it with a fresh object for each read, and
    /// ParseGeneralResponse, which fills it one reply at a time and then copies it into a table
    /// row.
    /// </summary>
    private ActiLumeWiredGeneralData _generalDataReadBuffer;
    /// <summary>
    /// Shared in the same way between ReadNightModeValues and ParseNightModeResponse.
    /// </summary>
    private ActiLumeWiredNightModeData _nightModeDataReadBuffer;
    #endregion
    #region Default Constructor
    internal ActiLumeWiredFeature(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        // The order in which columns are added here is the positional layout that
        // AddGeneralValueRow relies on when it fills an object array by index, so reordering
        // columns also means changing those indices.
        DataTable generalValues = new DataTable(Utility.FeatureSet.ActiLumeWiredGeneral.Values);
        generalValues.Columns.Add(Utility.FeatureSet.ActiLumeWiredGeneral.Configuration, typeof(int));
        generalValues.Columns.Add(Utility.FeatureSet.ActiLumeWiredGeneral.Mode, typeof(int));
        generalValues.Columns.Add(Utility.FeatureSet.ActiLumeWiredGeneral.IrChannel, typeof(int));
        generalValues.Columns.Add(Utility.FeatureSet.ActiLumeWiredGeneral.Region, typeof(int));
        generalValues.Columns.Add(Utility.FeatureSet.ActiLumeWiredGeneral.OccupancySharing, typeof(int));
        generalValues.Columns.Add(Utility.FeatureSet.ActiLumeWiredGeneral.LocalDaylightSensing, typeof(bool));
        generalValues.Columns.Add(Utility.FeatureSet.ActiLumeWiredGeneral.LocalPresenceSensing, typeof(bool));
        generalValues.Columns.Add(Utility.FeatureSet.ActiLumeWiredGeneral.PresenceSensorSensitivity, typeof(int));
        generalValues.Columns.Add(Utility.FeatureSet.ActiLumeWiredGeneral.CalibratedSetpoint, typeof(int));
        generalValues.Columns.Add(Utility.FeatureSet.ActiLumeWiredGeneral.SendHvacMessages, typeof(bool));
        generalValues.Columns.Add(Utility.FeatureSet.ActiLumeWiredGeneral.DaliOccupancyReporting, typeof(bool));
        // Registers the table under its own name so the Read and Set methods can find it again
        // through base.FeatureData by that key.
        base.FeatureData.Add(Utility.FeatureSet.ActiLumeWiredGeneral.Values, generalValues);

        // Its column order (hold time, background level, prolong time) matches the index order
        // used in AddNightModeValueRow.
        DataTable nightModeValues = new DataTable(Utility.FeatureSet.ActiLumeWiredGeneral.NightModeValues);
        nightModeValues.Columns.Add(Utility.FeatureSet.ActiLumeWiredGeneral.NightModeHoldTime, typeof(int));
        nightModeValues.Columns.Add(Utility.FeatureSet.ActiLumeWiredGeneral.NightModeBackgroundLevel, typeof(int));
        nightModeValues.Columns.Add(Utility.FeatureSet.ActiLumeWiredGeneral.NightModeProlongTime, typeof(int));
        base.FeatureData.Add(Utility.FeatureSet.ActiLumeWiredGeneral.NightModeValues, nightModeValues);
    }
    #endregion
    #region Implementation of public APIs
    /// <summary>
    /// Reports the two memory banks this feature addresses: ConstantTable.arr(64) for the general
    /// settings and ConstantTable.arr(65) for night mode. These are the same bank numbers the read
    /// and write methods pass to the base class.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort)ConstantTable.arr(64),
            (ushort)ConstantTable.arr(65)
        };
    }
    #endregion
    #region Support for public APIs methods
    internal void ReadGeneralValues(NetworkLayout.NetworkNode node)
    {
        // The table is emptied before queuing, so it holds no row until the final reply of the new
        // read has been parsed.
        base.FeatureData[FeatureSet.ActiLumeWiredGeneral.Values].Clear();
        // A new buffer for each read keeps fields from an earlier read out of the new row.
        _generalDataReadBuffer = new ActiLumeWiredGeneralData();
        // The work is deferred: the lambda captures node and runs when the base class processes
        // the queue. The status value read from ConstantTable.arr(4) is the one both read methods
        // pass, while the Set methods pass ConstantTable.arr(8).
        base.QueueAction(() => ReadGeneralMemoryBanks(node), FeatureSet.ActiLumeWiredGeneral.Values, (ReadWriteStatus)ConstantTable.arr(4), node);
    }

    internal void ReadNightModeValues(NetworkLayout.NetworkNode node)
    {
        base.FeatureData[FeatureSet.ActiLumeWiredGeneral.NightModeValues].Clear();
        _nightModeDataReadBuffer = new ActiLumeWiredNightModeData();
        base.QueueAction(() => ReadNightModeMemoryBanks(node), FeatureSet.ActiLumeWiredGeneral.NightModeValues, (ReadWriteStatus)ConstantTable.arr(4), node);
    }

    internal void SetGeneralValues(ActiLumeWiredGeneralData actiLumeWiredGeneralData, NetworkLayout.NetworkNode node)
    {
        // A null argument throws before any range check runs and before the table is touched.
        if (actiLumeWiredGeneralData == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(26531));
        }
        // Each field is checked against bounds taken from ConstantTable, so invalid input throws
        // at once and nothing is queued.
        FeatureActiLumeUtility.ValidateValueIsWithinRange(ResourceStrings.GetString(26568), actiLumeWiredGeneralData.Configuration, ConstantTable.arr(0), ConstantTable.arr(4));
        FeatureActiLumeUtility.ValidateValueIsWithinRange(ResourceStrings.GetString(26618), actiLumeWiredGeneralData.Mode, ConstantTable.arr(2), ConstantTable.arr(33));
        FeatureActiLumeUtility.ValidateValueIsWithinRange(ResourceStrings.GetString(26386), actiLumeWiredGeneralData.IrChannel, ConstantTable.arr(0), ConstantTable.arr(9));
        FeatureActiLumeUtility.ValidateValueIsWithinRange(ResourceStrings.GetString(26395), actiLumeWiredGeneralData.Region, ConstantTable.arr(0), ConstantTable.arr(2));
        FeatureActiLumeUtility.ValidateValueIsWithinRange(ResourceStrings.GetString(26602), actiLumeWiredGeneralData.OccupancySharing, ConstantTable.arr(0), ConstantTable.arr(4));
        // Sensitivity is not a range but one of two accepted values: 0 or ConstantTable.arr(4).
        // Any other value, including one lying between them, throws ArgumentException.
        if (actiLumeWiredGeneralData.PresenceSensorSensitivity != 0 && actiLumeWiredGeneralData.PresenceSensorSensitivity != ConstantTable.arr(4))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.GetString(26376), ResourceStrings.GetString(26422)));
        }
        // The table is cleared only after every check has passed, so rejected input leaves the
        // previous contents in place.
        base.FeatureData[FeatureSet.ActiLumeWiredGeneral.Values].Clear();
        base.QueueAction(() => WriteGeneralMemoryBanks(actiLumeWiredGeneralData, node), FeatureSet.ActiLumeWiredGeneral.Values, (ReadWriteStatus)ConstantTable.arr(8), node);
    }

    internal void SetNightModeValues(ActiLumeWiredNightModeData nightModeData, NetworkLayout.NetworkNode node)
    {
        if (nightModeData == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(26409));
        }
        // Hold time must lie within ConstantTable.arr(2) to ConstantTable.arr(11), inclusive.
        if (nightModeData.NightModeHoldTime < ConstantTable.arr(2) || nightModeData.NightModeHoldTime > ConstantTable.arr(11))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.GetString(26459), ResourceStrings.GetString(26448)));
        }
        // Prolong time passes if it lies within ConstantTable.arr(0) to ConstantTable.arr(10),
        // inclusive, or if it exactly equals ConstantTable.arr(20). The extra value is accepted
        // even though it falls outside that range.
        if ((nightModeData.NightModeProlongTime < ConstantTable.arr(0) || nightModeData.NightModeProlongTime > ConstantTable.arr(10)) && nightModeData.NightModeProlongTime != ConstantTable.arr(20))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.GetString(26452), ResourceStrings.GetString(26432)));
        }
        // Background level must lie within ConstantTable.arr(0) to ConstantTable.arr(9),
        // inclusive.
        if (nightModeData.NightModeBackgroundLevel < ConstantTable.arr(0) || nightModeData.NightModeBackgroundLevel > ConstantTable.arr(9))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.GetString(26495), ResourceStrings.GetString(26479)));
        }
        // As with the general values, clearing happens only after validation, and the write is
        // queued rather than done on this call.
        base.FeatureData[FeatureSet.ActiLumeWiredGeneral.NightModeValues].Clear();
        base.QueueAction(() => WriteNightModeMemoryBanks(nightModeData, node), FeatureSet.ActiLumeWiredGeneral.NightModeValues, (ReadWriteStatus)ConstantTable.arr(8), node);
    }
    #endregion
    #region Support for private/protected methods
    /// <summary>
    /// Builds the object array positionally. DataRowCollection.Add assigns element i to column i,
    /// so each ConstantTable index must name the position of the matching column as added in the
    /// constructor.
    /// </summary>
    protected void AddGeneralValueRow(ActiLumeWiredGeneralData actiLumeWiredGeneralData)
    {
        DataRowCollection rows = base.FeatureData[FeatureSet.ActiLumeWiredGeneral.Values].Rows;
        object[] values = new object[ConstantTable.arr(14)];
        values[ConstantTable.arr(0)] = actiLumeWiredGeneralData.Configuration;
        values[ConstantTable.arr(2)] = actiLumeWiredGeneralData.Mode;
        values[ConstantTable.arr(4)] = actiLumeWiredGeneralData.IrChannel;
        values[ConstantTable.arr(5)] = actiLumeWiredGeneralData.Region;
        values[ConstantTable.arr(8)] = actiLumeWiredGeneralData.OccupancySharing;
        values[ConstantTable.arr(7)] = actiLumeWiredGeneralData.LocalDaylightSensing;
        values[ConstantTable.arr(10)] = actiLumeWiredGeneralData.LocalPresenceSensing;
        values[ConstantTable.arr(9)] = actiLumeWiredGeneralData.PresenceSensorSensitivity;
        values[ConstantTable.arr(11)] = actiLumeWiredGeneralData.CalibratedSetpoint;
        values[ConstantTable.arr(12)] = actiLumeWiredGeneralData.SendHvacMessages;
        values[ConstantTable.arr(13)] = actiLumeWiredGeneralData.DaliOccupancyReporting;
        rows.Add(values);
    }

    /// <summary>
    /// Appends a single night-mode row from the buffer, using the same positional mapping to the
    /// columns made in the constructor.
    /// </summary>
    protected void AddNightModeValueRow(ActiLumeWiredNightModeData nightModeData)
    {
        DataRowCollection rows = base.FeatureData[FeatureSet.ActiLumeWiredGeneral.NightModeValues].Rows;
        object[] values = new object[ConstantTable.arr(5)];
        values[ConstantTable.arr(0)] = nightModeData.NightModeHoldTime;
        values[ConstantTable.arr(2)] = nightModeData.NightModeBackgroundLevel;
        values[ConstantTable.arr(4)] = nightModeData.NightModeProlongTime;
        rows.Add(values);
    }

    /// <summary>
    /// Requests one memory entry per field of the ConstantTable.arr(64) bank. Each reply is routed
    /// to ParseGeneralResponse, which tells the fields apart by reply address, not by the order of
    /// these calls.
    /// </summary>
    protected void ReadGeneralMemoryBanks(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.arr(64), (byte)ConstantTable.arr(8), (byte)ConstantTable.arr(2), ParseGeneralResponse, node);
        base.ReadMemoryBank((ushort)ConstantTable.arr(64), (byte)ConstantTable.arr(7), (byte)ConstantTable.arr(2), ParseGeneralResponse, node);
        // This entry is requested with a length of ConstantTable.arr(4), where the other entries
        // use ConstantTable.arr(2). This matches the two-byte assembly of CalibratedSetpoint in
        // ParseGeneralResponse.
        base.ReadMemoryBank((ushort)ConstantTable.arr(64), (byte)ConstantTable.arr(10), (byte)ConstantTable.arr(4), ParseGeneralResponse, node);
        base.ReadMemoryBank((ushort)ConstantTable.arr(64), (byte)ConstantTable.arr(12), (byte)ConstantTable.arr(2), ParseGeneralResponse, node);
        base.ReadMemoryBank((ushort)ConstantTable.arr(64), (byte)ConstantTable.arr(13), (byte)ConstantTable.arr(2), ParseGeneralResponse, node);
        base.ReadMemoryBank((ushort)ConstantTable.arr(64), (byte)ConstantTable.arr(14), (byte)ConstantTable.arr(2), ParseGeneralResponse, node);
        base.ReadMemoryBank((ushort)ConstantTable.arr(64), (byte)ConstantTable.arr(15), (byte)ConstantTable.arr(2), ParseGeneralResponse, node);
        base.ReadMemoryBank((ushort)ConstantTable.arr(64), (byte)ConstantTable.arr(16), (byte)ConstantTable.arr(2), ParseGeneralResponse, node);
        base.ReadMemoryBank((ushort)ConstantTable.arr(64), (byte)ConstantTable.arr(17), (byte)ConstantTable.arr(2), ParseGeneralResponse, node);
        base.ReadMemoryBank((ushort)ConstantTable.arr(64), (byte)ConstantTable.arr(45), (byte)ConstantTable.arr(2), ParseGeneralResponse, node);
        base.ReadMemoryBank((ushort)ConstantTable.arr(64), (byte)ConstantTable.arr(66), (byte)ConstantTable.arr(2), ParseGeneralResponse, node);
    }

    /// <summary>
    /// Three entries of the ConstantTable.arr(65) bank, each handed to ParseNightModeResponse.
    /// </summary>
    protected void ReadNightModeMemoryBanks(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.arr(65), (byte)ConstantTable.arr(8), (byte)ConstantTable.arr(2), ParseNightModeResponse, node);
        base.ReadMemoryBank((ushort)ConstantTable.arr(65), (byte)ConstantTable.arr(7), (byte)ConstantTable.arr(2), ParseNightModeResponse, node);
        base.ReadMemoryBank((ushort)ConstantTable.arr(65), (byte)ConstantTable.arr(10), (byte)ConstantTable.arr(2), ParseNightModeResponse, node);
    }

    /// <summary>
    /// Writes every general field except CalibratedSetpoint, which is only read back. The ordered
    /// steps are: unlock, write each field, write the command entry, then lock.
    /// </summary>
    protected void WriteGeneralMemoryBanks(ActiLumeWiredGeneralData actiLumeWiredGeneralData, NetworkLayout.NetworkNode node)
    {
        // Unlocking comes before any WriteMemoryBank call on this bank. The matching
        // LockMemoryBank call is the final step.
        base.UnlockMemoryBank((ushort)ConstantTable.arr(64), node);

        // Each field goes out in its own buffer, sized by ConstantTable.arr(2), with the value in
        // the element at index ConstantTable.arr(0). The int is cast to byte, so only its low byte
        // is written.
        byte[] regionData = new byte[ConstantTable.arr(2)];
        regionData[ConstantTable.arr(0)] = (byte)actiLumeWiredGeneralData.Region;
        base.WriteMemoryBank((ushort)ConstantTable.arr(64), (byte)ConstantTable.arr(8), regionData, node);

        byte[] modeData = new byte[ConstantTable.arr(2)];
        modeData[ConstantTable.arr(0)] = (byte)actiLumeWiredGeneralData.Mode;
        base.WriteMemoryBank((ushort)ConstantTable.arr(64), (byte)ConstantTable.arr(7), modeData, node);

        byte[] irChannelData = new byte[ConstantTable.arr(2)];
        irChannelData[ConstantTable.arr(0)] = (byte)actiLumeWiredGeneralData.IrChannel;
        base.WriteMemoryBank((ushort)ConstantTable.arr(64), (byte)ConstantTable.arr(12), irChannelData, node);

        byte[] occupancySharingData = new byte[ConstantTable.arr(2)];
        occupancySharingData[ConstantTable.arr(0)] = (byte)actiLumeWiredGeneralData.OccupancySharing;
        base.WriteMemoryBank((ushort)ConstantTable.arr(64), (byte)ConstantTable.arr(13), occupancySharingData, node);

        byte[] configurationData = new byte[ConstantTable.arr(2)];
        configurationData[ConstantTable.arr(0)] = (byte)actiLumeWiredGeneralData.Configuration;
        base.WriteMemoryBank((ushort)ConstantTable.arr(64), (byte)ConstantTable.arr(14), configurationData, node);

        byte[] sensitivityData = new byte[ConstantTable.arr(2)];
        sensitivityData[ConstantTable.arr(0)] = (byte)actiLumeWiredGeneralData.PresenceSensorSensitivity;
        base.WriteMemoryBank((ushort)ConstantTable.arr(64), (byte)ConstantTable.arr(15), sensitivityData, node);

        byte[] localDaylightData = new byte[ConstantTable.arr(2)];
        // Booleans are encoded as ConstantTable.arr(2) for true and ConstantTable.arr(0) for
        // false. ParseGeneralResponse decodes true only on an exact match with
        // ConstantTable.arr(2), so any other stored byte reads back as false.
        localDaylightData[ConstantTable.arr(0)] = (byte)(actiLumeWiredGeneralData.LocalDaylightSensing ? ConstantTable.arr(2) : ConstantTable.arr(0));
        base.WriteMemoryBank((ushort)ConstantTable.arr(64), (byte)ConstantTable.arr(16), localDaylightData, node);

        byte[] localPresenceData = new byte[ConstantTable.arr(2)];
        localPresenceData[ConstantTable.arr(0)] = (byte)(actiLumeWiredGeneralData.LocalPresenceSensing ? ConstantTable.arr(2) : ConstantTable.arr(0));
        base.WriteMemoryBank((ushort)ConstantTable.arr(64), (byte)ConstantTable.arr(17), localPresenceData, node);

        byte[] hvacMessagesData = new byte[ConstantTable.arr(2)];
        hvacMessagesData[ConstantTable.arr(0)] = (byte)(actiLumeWiredGeneralData.SendHvacMessages ? ConstantTable.arr(2) : ConstantTable.arr(0));
        base.WriteMemoryBank((ushort)ConstantTable.arr(64), (byte)ConstantTable.arr(45), hvacMessagesData, node);

        byte[] daliReportingData = new byte[ConstantTable.arr(2)];
        daliReportingData[ConstantTable.arr(0)] = (byte)(actiLumeWiredGeneralData.DaliOccupancyReporting ? ConstantTable.arr(2) : ConstantTable.arr(0));
        base.WriteMemoryBank((ushort)ConstantTable.arr(64), (byte)ConstantTable.arr(66), daliReportingData, node);

        // After the field writes, a command entry goes to ConstantTable.arr(67) with selector
        // ConstantTable.arr(50). The night-mode write sends the same kind of entry with selector
        // ConstantTable.arr(32).
        byte[] commandData = new byte[ConstantTable.arr(2)];
        commandData[ConstantTable.arr(0)] = (byte)ConstantTable.arr(2);
        base.WriteCommandEntry((ushort)ConstantTable.arr(67), (byte)ConstantTable.arr(50), commandData, node, ConstantTable.arr(2) != 0);
        // Re-locks the bank only after the command entry, so the whole sequence runs between one
        // unlock and one lock.
        base.LockMemoryBank((ushort)ConstantTable.arr(64), node);
    }

    /// <summary>
    /// Mirrors WriteGeneralMemoryBanks for the ConstantTable.arr(65) bank, writing hold time,
    /// prolong time and background level in that order between unlock and lock.
    /// </summary>
    protected void WriteNightModeMemoryBanks(ActiLumeWiredNightModeData nightModeData, NetworkLayout.NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)ConstantTable.arr(65), node);

        byte[] holdTimeData = new byte[ConstantTable.arr(2)];
        holdTimeData[ConstantTable.arr(0)] = (byte)nightModeData.NightModeHoldTime;
        base.WriteMemoryBank((ushort)ConstantTable.arr(65), (byte)ConstantTable.arr(8), holdTimeData, node);

        byte[] prolongTimeData = new byte[ConstantTable.arr(2)];
        prolongTimeData[ConstantTable.arr(0)] = (byte)nightModeData.NightModeProlongTime;
        base.WriteMemoryBank((ushort)ConstantTable.arr(65), (byte)ConstantTable.arr(7), prolongTimeData, node);

        byte[] backgroundLevelData = new byte[ConstantTable.arr(2)];
        backgroundLevelData[ConstantTable.arr(0)] = (byte)nightModeData.NightModeBackgroundLevel;
        base.WriteMemoryBank((ushort)ConstantTable.arr(65), (byte)ConstantTable.arr(10), backgroundLevelData, node);

        byte[] commandData = new byte[ConstantTable.arr(2)];
        commandData[ConstantTable.arr(0)] = (byte)ConstantTable.arr(2);
        // Uses the same command entry address as the general write, but with the night-mode
        // selector.
        base.WriteCommandEntry((ushort)ConstantTable.arr(67), (byte)ConstantTable.arr(32), commandData, node, ConstantTable.arr(2) != 0);
        base.LockMemoryBank((ushort)ConstantTable.arr(65), node);
    }

    /// <summary>
    /// Maps each reply to a buffer field by its address offset from ConstantTable.arr(8). Offsets
    /// that match no case are ignored, so stray replies leave the buffer unchanged.
    /// </summary>
    protected void ParseGeneralResponse(CommLayerInterface.CommunicationMessage message)
    {
        switch (message.Addr - ConstantTable.arr(8))
        {
            case 0:
                _generalDataReadBuffer.Region = message.Data[ConstantTable.arr(0)];
                break;
            case 1:
                _generalDataReadBuffer.Mode = message.Data[ConstantTable.arr(0)];
                break;
            case 2:
                // Joins two reply bytes: the first is shifted left by ConstantTable.arr(11) bits
                // and the byte at index ConstantTable.arr(2) is added.
                _generalDataReadBuffer.CalibratedSetpoint = (message.Data[ConstantTable.arr(0)] << ConstantTable.arr(11)) + message.Data[ConstantTable.arr(2)];
                break;
            case 5:
                _generalDataReadBuffer.IrChannel = message.Data[ConstantTable.arr(0)];
                break;
            case 6:
                _generalDataReadBuffer.OccupancySharing = message.Data[ConstantTable.arr(0)];
                break;
            case 7:
                _generalDataReadBuffer.Configuration = message.Data[ConstantTable.arr(0)];
                break;
            case 8:
                _generalDataReadBuffer.PresenceSensorSensitivity = message.Data[ConstantTable.arr(0)];
                break;
            case 10:
                _generalDataReadBuffer.LocalDaylightSensing = message.Data[ConstantTable.arr(0)] == ConstantTable.arr(2);
                break;
            case 11:
                _generalDataReadBuffer.LocalPresenceSensing = message.Data[ConstantTable.arr(0)] == ConstantTable.arr(2);
                break;
            case 13:
                _generalDataReadBuffer.SendHvacMessages = message.Data[ConstantTable.arr(0)] == ConstantTable.arr(2);
                break;
            // Offset 14 ends the sequence: once its field is stored, the buffer becomes a table
            // row. Only fields parsed before this reply appear in that row, and a read that never
            // gets this reply adds no row.
            case 14:
                _generalDataReadBuffer.DaliOccupancyReporting = message.Data[ConstantTable.arr(0)] == ConstantTable.arr(2);
                AddGeneralValueRow(_generalDataReadBuffer);
                break;
        }
    }

    /// <summary>
    /// Works the same way for night mode, with offset 2 as the final field that triggers the row.
    /// </summary>
    protected void ParseNightModeResponse(CommLayerInterface.CommunicationMessage message)
    {
        switch (message.Addr - ConstantTable.arr(8))
        {
            case 0:
                _nightModeDataReadBuffer.NightModeHoldTime = message.Data[ConstantTable.arr(0)];
                break;
            case 1:
                _nightModeDataReadBuffer.NightModeProlongTime = message.Data[ConstantTable.arr(0)];
                break;
            case 2:
                _nightModeDataReadBuffer.NightModeBackgroundLevel = message.Data[ConstantTable.arr(0)];
                // The row holds whatever the buffer contains at this point; a hold time or prolong
                // time whose reply has not yet arrived keeps its default value.
                AddNightModeValueRow(_nightModeDataReadBuffer);
                break;
        }
    }
    #endregion
}
