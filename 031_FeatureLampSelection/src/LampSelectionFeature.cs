using System;
using System.Collections.Generic;
using System.Data;

using Utility;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using FeatureLampSelection;

/// <summary>
/// Lamp selection feature
/// </summary>
internal class LampSelectionFeature : LampSelectionScriptBase
{
    private const UInt16 FEATURE_MB = 51971;

    private const byte LAMP_SELECTED_ADDR = 31;

    private const byte LAMP_TYPE_ADDR = 34;

    private const UInt16 GENERIC_CMD_MB = 51970;

    private const byte VALUES_CMD = 111;

    private const int EEPROM_TABLE = 8000;

    private readonly Dictionary<int, string> _lampTypes = new Dictionary<int, string>();

    /// <summary>
    /// Temporary list to keep track of pairs of part numbers/versions which we've scanned for
    /// </summary>
    private readonly List<string> _retreivedTypes = new List<string>();

    /// <summary>
    /// Create a new lamp selection feature instance for a specified communication manager
    /// </summary>
    /// <param name="commManager">The communication manager to launch the feature against</param>
    public LampSelectionFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        // Keys 0 through 43 are the only ids that HandleLampSelected accepts, apart from the
        // EEPROM table id.
        _lampTypes.Add(0, Strings.LampType_0);
        _lampTypes.Add(1, Strings.LampType_1);
        _lampTypes.Add(2, Strings.LampType_2);
        _lampTypes.Add(3, Strings.LampType_3);
        _lampTypes.Add(4, Strings.LampType_4);
        _lampTypes.Add(5, Strings.LampType_5);
        _lampTypes.Add(6, Strings.LampType_6);
        _lampTypes.Add(7, Strings.LampType_7);
        _lampTypes.Add(8, Strings.LampType_8);
        _lampTypes.Add(9, Strings.LampType_9);
        _lampTypes.Add(10, Strings.LampType_10);
        _lampTypes.Add(11, Strings.LampType_11);
        _lampTypes.Add(12, Strings.LampType_12);
        _lampTypes.Add(13, Strings.LampType_13);
        _lampTypes.Add(14, Strings.LampType_14);
        _lampTypes.Add(15, Strings.LampType_15);
        _lampTypes.Add(16, Strings.LampType_16);
        _lampTypes.Add(17, Strings.LampType_17);
        _lampTypes.Add(18, Strings.LampType_18);
        _lampTypes.Add(19, Strings.LampType_19);
        _lampTypes.Add(20, Strings.LampType_20);
        _lampTypes.Add(21, Strings.LampType_21);
        _lampTypes.Add(22, Strings.LampType_22);
        _lampTypes.Add(23, Strings.LampType_23);
        _lampTypes.Add(24, Strings.LampType_24);
        _lampTypes.Add(25, Strings.LampType_25);
        _lampTypes.Add(26, Strings.LampType_26);
        _lampTypes.Add(27, Strings.LampType_27);
        _lampTypes.Add(28, Strings.LampType_28);
        _lampTypes.Add(29, Strings.LampType_29);
        _lampTypes.Add(30, Strings.LampType_30);
        _lampTypes.Add(31, Strings.LampType_31);
        _lampTypes.Add(32, Strings.LampType_32);
        _lampTypes.Add(33, Strings.LampType_33);
        _lampTypes.Add(34, Strings.LampType_34);
        _lampTypes.Add(35, Strings.LampType_35);
        _lampTypes.Add(36, Strings.LampType_36);
        _lampTypes.Add(37, Strings.LampType_37);
        _lampTypes.Add(38, Strings.LampType_38);
        _lampTypes.Add(39, Strings.LampType_39);
        _lampTypes.Add(40, Strings.LampType_40);
        _lampTypes.Add(41, Strings.LampType_41);
        _lampTypes.Add(42, Strings.LampType_42);
        _lampTypes.Add(43, Strings.LampType_43);

        DataTable dt = new DataTable(FeatureSet.LampSelection.AvailableLamps);
        // The column order must match the argument order of the Rows.Add call in HandleLampAdded:
        // number, type, version.
        dt.Columns.Add(Strings.LampQty, typeof(int));/*lampNumber*/
        dt.Columns.Add(Strings.LampType, typeof(string));/*lampType*/
        dt.Columns.Add(Strings.LampVersion, typeof(int));/*lampVersion*/
        FeatureData.Add(FeatureSet.LampSelection.AvailableLamps, dt);

        DataTable selectedLampTable = new DataTable(FeatureSet.LampSelection.SelectedLamp);
        // The column order must match HandleLampChanged: id, then version.
        selectedLampTable.Columns.Add(Strings.LampQty, typeof(int));/*lampNumber*/
        selectedLampTable.Columns.Add(Strings.LampVersion, typeof(int));/*lampVersion*/
        FeatureData.Add(FeatureSet.LampSelection.SelectedLamp, selectedLampTable);
    }

    /// <summary>
    /// EEPROM memory banks used
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<UInt16>() { FEATURE_MB };
    }

    /// <summary>
    /// Handle request to retrieve types
    /// </summary>
    /// <param name="node"></param>
    internal override void HandleNodeEntered(NetworkNode node)
    {
        // Rows from the previous scan are dropped before the read is queued, so the table holds
        // only the results of this node's scan.
        FeatureData[FeatureSet.LampSelection.AvailableLamps].Clear();
        QueueAction(() => OnNodeActivated(node), FeatureSet.LampSelection.AvailableLamps, CommLayerInterface.ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Handle request to retrieve the selected lamp
    /// </summary>
    /// <param name="node"></param>
    internal override void HandleNodeExited(NetworkNode node)
    {
        // Cleared before queuing so that the single row added by PopulateSelectedLamp is the only
        // one present.
        FeatureData[FeatureSet.LampSelection.SelectedLamp].Clear();
        QueueAction(() => OnNodeDeactivated(node), FeatureSet.LampSelection.SelectedLamp, CommLayerInterface.ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Set selection of lamp. 
    /// </summary>
    /// <param name="selectedLampId"></param>
    /// <param name="selectedLampVersion"></param>
    /// <param name="node"></param>
    internal override void HandleLampSelected(int selectedLampId, int selectedLampVersion, NetworkNode node)
    {
        // Only ids in the lamp table or the EEPROM table id may be written. Any other id throws
        // before the table is cleared or a write is queued.
        if (!_lampTypes.ContainsKey(selectedLampId) && selectedLampId != EEPROM_TABLE)
        {
            throw new ArgumentException(Strings.LabelText);
        }
        // Clearing here means the selected-lamp table stays empty until something reads the lamp
        // back; the write does not add a row.
        FeatureData[FeatureSet.LampSelection.SelectedLamp].Clear();
        QueueAction(() => UpdateLampSelectionInformationInDatabase(selectedLampId, selectedLampVersion, node), FeatureSet.LampSelection.SelectedLamp, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Add memory to the data list to be displayed in the lamp selection feature
    /// </summary>
    /// <param name="lampNumber"></param>
    /// <param name="lampType"></param>
    /// <param name="lampVersion"></param>
    protected override void HandleLampAdded(int lampNumber, string lampType, int lampVersion)
    {
        FeatureData[FeatureSet.LampSelection.AvailableLamps].Rows.Add(lampNumber, lampType, lampVersion);
    }

    /// <summary>
    /// Add type data to the list of data to be displayed by the lamp selection feature
    /// </summary>
    /// <param name="selectedLampId"></param>
    /// <param name="selectedLampVersion"></param>
    protected override void HandleLampChanged(int selectedLampId, int selectedLampVersion)
    {
        FeatureData[FeatureSet.LampSelection.SelectedLamp].Rows.Add(selectedLampId, selectedLampVersion);
    }

    /// <summary>
    /// Start reading the available lamp types from the EEPROM bank.
    /// </summary>
    /// <param name="node"></param>
    protected override void OnNodeActivated(NetworkNode node)
    {
        // Clearing the keys lets a new scan list types already seen in an earlier scan.
        this._retreivedTypes.Clear();
        TryGetNextPartNumberAndVersion(node);
    }

    /// <summary>
    /// Start reading the selected lamp from the EEPROM bank.
    /// </summary>
    /// <param name="node"></param>
    protected override void OnNodeDeactivated(NetworkNode node)
    {
        // Reads three bytes: the id high byte, the id low byte, then the version.
        this.ReadMemoryBank(FEATURE_MB, LAMP_SELECTED_ADDR, 3, PopulateSelectedLamp, node);
    }

    /// <summary>
    /// Write the selected lamp
    /// </summary>
    /// <param name="lampId"></param>
    /// <param name="lampVersion"></param>
    /// <param name="node"></param>
    protected override void UpdateLampSelectionInformationInDatabase(int lampId, int lampVersion, NetworkNode node)
    {
        // Three-byte payload with version first, then the id high byte and low byte. This order
        // differs from the read in PopulateSelectedLamp, which takes the id from bytes 0 and 1 and
        // the version from byte 2.
        var bytes = new byte[3];
        bytes[1] = Convert.ToByte((lampId >> 8) & 0xFF);
        bytes[2] = Convert.ToByte(lampId & 0xFF);
        // Convert.ToByte throws OverflowException when the version is outside 0..255. The id bytes
        // are masked first, so they cannot overflow.
        bytes[0] = Convert.ToByte(lampVersion);
        // Writes go through the generic command bank, while reads come from the feature bank.
        WriteCommandEntry(GENERIC_CMD_MB, VALUES_CMD, bytes, node, true);
    }

    /// <summary>
    /// Query pairs of part number / version EEPROM memory banks to see which are used
    /// </summary>
    /// <param name="node"></param>
    private void TryGetNextPartNumberAndVersion(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, LAMP_TYPE_ADDR, 3, message => AddAndCheckPart(message, node), node);
    }

    /// <summary>
    /// Callback to populate selected lamp details..
    /// </summary>
    /// <param name="message"></param>
    private void PopulateSelectedLamp(CommunicationMessage message)
    {
        if (message.Result != Result.Success) { return; }
        // Big-endian 16-bit id from the first two bytes, for example 0x00 and 0x2B give 43.
        int lampId = (message.Data[0] << 8) + message.Data[1];
        int lampVersion = message.Data[2];
        HandleLampChanged(lampId, lampVersion);
    }

    /// <summary>
    /// First, retrieve Part number.
    /// A part number of zero is not added to the list.
    /// </summary>
    /// <param name="message"></param>
    /// <param name="node"></param>
    private void AddAndCheckPart(CommunicationMessage message, NetworkNode node)
    {
        if (message.Result != Result.Success) { return; }
        // The same big-endian layout as the selected lamp. The third byte is read as the version.
        var partVersion = (message.Data[0] << 8) + message.Data[1];
        // Ids with no entry in the table still get a row, labelled with the undefined-mapping text
        // instead of being dropped.
        var partVersionSwitch = _lampTypes.ContainsKey(partVersion) ? _lampTypes[partVersion] : Strings.MappingUndefined;
        byte type = message.Data[2];
        // The key joins the label and the version, so two unknown ids with the same version
        // produce the same key and only the first is listed.
        var partKey = partVersionSwitch + '-' + type;
        // A repeated key or a failed read is the only way the scan stops. Each success with a new
        // key triggers another read of the same address, so the scan relies on the device
        // returning different data on each read.
        if (_retreivedTypes.Contains(partKey) || message.Result != Result.Success) { return; }
        // A zero id is recorded but not shown, and the scan still goes on to the next read.
        _retreivedTypes.Add(partKey);
        if (partVersion != 0)
        {
            HandleLampAdded(partVersion, partVersionSwitch, type);
        }

        TryGetNextPartNumberAndVersion(node);
    }
}
