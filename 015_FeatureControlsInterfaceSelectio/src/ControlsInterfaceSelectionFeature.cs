/*
 * Reads which control interfaces a networked node has enabled, and switches interfaces so that a
 * chosen one is active. A reload clears the stored selection row and queues three reads of
 * capability bank 25601, at entries 5, 7 and 9. All three responses go to one handler, which
 * collects enabled interfaces in a shared list and, once entry 9 arrives, reduces them to a single
 * value that it adds as a row. Setting a selection first validates the choice, then queues an
 * enable or disable command to bank 25602 for each available interface, plus one for the
 * dynamic-control feature when that is available. An interface's index in InterfaceTable is both
 * its bit position in the read data and the id sent in commands.
 */
using System.Collections;
using System.Collections.Generic;
using CommLayerInterface;
using Utility;
using NetworkLayout;
using System;
using System.Linq;

internal class ControlsInterfaceSelectionFeature : InterfaceFeatureBase
{
    /// <summary>
    /// Capability bank read on reload; entries 5, 7 and 9 hold the enabled-feature and
    /// enabled-interface bitmaps.
    /// </summary>
    private const ushort CONTROLS_CAPABILITIES_MB = 25601;
    private const byte ENABLED_CONTROL_FEATURES = 5;
    private const byte ENABLED_INTERFACES_1 = 7;
    private const byte ENABLED_INTERFACES_2 = 9;
    /// <summary>
    /// Command bank written on selection; command 1 switches a control feature and command 2
    /// switches an interface, each taking an enabled flag and an id.
    /// </summary>
    private const ushort CONTROLS_CMD_ENTRY_MB = 25602;
    private const byte SET_CONTROL_FEATURE_CMD = 1;
    private const byte SET_INTERFACE_CMD = 2;
    /// <summary>
    /// Serves as the bit index checked in entry 5 and as the feature id sent with command 1.
    /// </summary>
    private const byte DYNADIMMER_FEATURE_ID = 3;
    /// <summary>
    /// Holds the entry 7 byte between its response and the entry 9 response, which combines the
    /// two.
    /// </summary>
    private byte _firstInterfacesSetData = 0;

    internal ControlsInterfaceSelectionFeature(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    //0-dashboard, 1-gui, 2-can, 3-dig inputs/outputs, 4-lin, 5-j1939, 6-iso, 7-dig inputs(7), 8-unknown, 9-outputs(9), 10-sdl, 11-flexcan1, 12-flexcan2 (dyna controls), 13-ethernet, 14-pwm, 15-unknown, 16-uart1, 17-uart2, 18-uart3, 19-uart4 
    private List<FeatureControlsInterfaceSelection.Interfaces> _selectedInterfaces = new List<FeatureControlsInterfaceSelection.Interfaces>();

    /// <summary>
    /// Maps each position to an interface: the index is the id sent by WriteInterfaceEnabled and
    /// the bit number in the combined entry 7/9 bitmap. DynamicControl is absent here and is
    /// handled only as a control feature.
    /// </summary>
    FeatureControlsInterfaceSelection.Interfaces[]
    _featureContents = { FeatureControlsInterfaceSelection.Interfaces.BackDoor,
      FeatureControlsInterfaceSelection.Interfaces.GUI,
      FeatureControlsInterfaceSelection.Interfaces.CAN,
      FeatureControlsInterfaceSelection.Interfaces.DigitalInputOutput,
      FeatureControlsInterfaceSelection.Interfaces.LIN,
      FeatureControlsInterfaceSelection.Interfaces.J1939,
      FeatureControlsInterfaceSelection.Interfaces.ISO,
      FeatureControlsInterfaceSelection.Interfaces.DigitalInput,
      FeatureControlsInterfaceSelection.Interfaces.Unknown,
      FeatureControlsInterfaceSelection.Interfaces.Output,
      FeatureControlsInterfaceSelection.Interfaces.SecondaryDeviceLayer,
      FeatureControlsInterfaceSelection.Interfaces.FlexCAN1,
      FeatureControlsInterfaceSelection.Interfaces.FlexCAN2,
      FeatureControlsInterfaceSelection.Interfaces.Ethernet,
      FeatureControlsInterfaceSelection.Interfaces.PWM,
      FeatureControlsInterfaceSelection.Interfaces.Monitor,
      FeatureControlsInterfaceSelection.Interfaces.UART1,
      FeatureControlsInterfaceSelection.Interfaces.UART2,
      FeatureControlsInterfaceSelection.Interfaces.UART3,
      FeatureControlsInterfaceSelection.Interfaces.UART4};

    /// <summary>
    /// Overridable access to the table, so a derived class can change the index-to-interface
    /// mapping used by both reads and writes.
    /// </summary>
    protected FeatureControlsInterfaceSelection.Interfaces[] InterfaceTable
    {
        get { return _featureContents; }
        set { _featureContents = value; }
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { };
    }

    internal void QueueReloadInterfaces(NetworkNode node)
    {
        // Clears the stored selection before the reload is queued, so a stale row does not remain
        // while the reads are pending.
        FeatureData[FeatureSet.ControlsInterfaceSelection.SelectedInterface].Clear();
        QueueAction(() => ReloadInterfaces(node), FeatureSet.ControlsInterfaceSelection.SelectedInterface, (ReadWriteStatus)Attempt._2, node);
    }

    internal void SetSelectedInterface(FeatureControlsInterfaceSelection.Interfaces selectedInterface, List<FeatureControlsInterfaceSelection.Interfaces> availableInterfaces, NetworkNode node)
    {
        // Rejects an empty list, or a selection outside the list, before anything is cleared or
        // queued, so invalid input leaves the stored data untouched.
        if (availableInterfaces.Count == 0) { throw new ArgumentException(FeatureControlsInterfaceSelection.Strings.te); }
        else if (!availableInterfaces.Contains(selectedInterface)) { throw new ArgumentException(FeatureControlsInterfaceSelection.Strings.td); }

        FeatureData[FeatureSet.ControlsInterfaceSelection.SelectedInterface].Clear();
        QueueAction(() => ApplyInterfaceSelection(selectedInterface, availableInterfaces, node), FeatureSet.ControlsInterfaceSelection.SelectedInterface, (ReadWriteStatus)Attempt._4, node);
    }

    protected virtual void ReloadInterfaces(NetworkNode node)
    {
        // A fresh list per reload; without it, interfaces from the previous read would be counted
        // again and push the result to BackDoor.
        _selectedInterfaces = new List<FeatureControlsInterfaceSelection.Interfaces>();
        // All three reads share one callback. The entry 9 handling uses the DynamicControl flag
        // from entry 5 and the byte from entry 7, so those two responses must be handled before
        // entry 9's.
        ReadMemoryBank(CONTROLS_CAPABILITIES_MB, ENABLED_CONTROL_FEATURES, (byte)Feature.FeatureFiles.MBFeatures, OnInterfaceStateResponse, node);
        ReadMemoryBank(CONTROLS_CAPABILITIES_MB, ENABLED_INTERFACES_1, (byte)Feature.FeatureFiles.MBFeatures, OnInterfaceStateResponse, node);
        ReadMemoryBank(CONTROLS_CAPABILITIES_MB, ENABLED_INTERFACES_2, (byte)Feature.FeatureFiles.MBFeatures, OnInterfaceStateResponse, node);
    }

    protected virtual void ApplyInterfaceSelection(FeatureControlsInterfaceSelection.Interfaces selectedInterface, List<FeatureControlsInterfaceSelection.Interfaces> availableInterfaces, NetworkNode node)
    {
        var actions = new List<Action>();
        actions.AddRange(BuildInterfaceActions(selectedInterface, availableInterfaces, node));

        QueueActionsToExistingSubQueue(actions, FeatureSet.ControlsInterfaceSelection.SelectedInterface, (ReadWriteStatus)Attempt._4, node);
    }

    protected virtual void WriteFeatureEnabled(byte featureId, bool enabled, NetworkNode node)
    {
        // The payload is the flag then the id; for example, enabling feature 3 sends {1, 3}.
        byte[] data = new byte[2] { (byte)(enabled ? 1 : 0), featureId };

        WriteCommandEntry(CONTROLS_CMD_ENTRY_MB, SET_CONTROL_FEATURE_CMD, data, node, true);
    }

    protected virtual void WriteInterfaceEnabled(byte interfaceId, bool enabled, NetworkNode node)
    {
        byte[] data = new byte[2] { (byte)(enabled ? 1 : 0), interfaceId };

        WriteCommandEntry(CONTROLS_CMD_ENTRY_MB, SET_INTERFACE_CMD, data, node, true);
    }

    protected virtual IEnumerable<Action> BuildInterfaceActions(FeatureControlsInterfaceSelection.Interfaces selectedInterface, List<FeatureControlsInterfaceSelection.Interfaces> availableInterfaces, NetworkNode node)
    {
        var actions = new List<Action>();

        // The feature write is added only when DynamicControl is available. It enables the feature
        // for DynamicControl or BackDoor and disables it for any other selection.
        if (availableInterfaces.Contains(FeatureControlsInterfaceSelection.Interfaces.DynamicControl))
        {
            actions.Add(() => WriteFeatureEnabled(DYNADIMMER_FEATURE_ID, (selectedInterface == FeatureControlsInterfaceSelection.Interfaces.DynamicControl || selectedInterface == FeatureControlsInterfaceSelection.Interfaces.BackDoor), node));
        }

        // Walks every table index; each available interface gets one enable or disable write, and
        // the others get none. Example: selecting CAN with GUI and CAN available disables id 1 and
        // enables id 2, while selecting BackDoor enables both.
        byte id = 0;
        while (id < InterfaceTable.Length)
        {
            if (!availableInterfaces.Contains(InterfaceTable[id]))//checks that interface id is available
            {
                ++id;
                continue;
            }

            // Copied into a local declared inside the loop so each lambda captures its own id;
            // capturing id itself would give every deferred write the loop's final value.
            byte interfaceId = id;

            if (selectedInterface == InterfaceTable[interfaceId] || selectedInterface == FeatureControlsInterfaceSelection.Interfaces.BackDoor)
            {
                actions.Add(() => WriteInterfaceEnabled(interfaceId, true, node));
            }
            else 
            {
                actions.Add(() => WriteInterfaceEnabled(interfaceId, false, node));
            }
            ++id;
        }

        return actions;
    }

    protected virtual void OnInterfaceStateResponse(CommunicationMessage message) //handles ControlsCapabilitiesMB(25601) entries 5, 7 and 9 for each module
    { //multiple call backs - one for each CAP entry
        // Addr is the entry offset of the response, which tells which of the three reads it
        // answers.
        switch (message.Addr) // Message entry offset
        {
            case ENABLED_CONTROL_FEATURES:
                // BitArray numbers bits from the low end of byte 0, so index 3 is the value 0x08
                // of the first data byte.
                BitArray featureData = new BitArray(message.Data);
                if (featureData[DYNADIMMER_FEATURE_ID])
                {
                    _selectedInterfaces.Add(FeatureControlsInterfaceSelection.Interfaces.DynamicControl);
                }
                break;
            case ENABLED_INTERFACES_1:
                // The byte is only stored here; no row is added until entry 9 completes the
                // bitmap.
                _firstInterfacesSetData = message.Data[0];
                return;
            case ENABLED_INTERFACES_2:
                // Interfaces 0-7 come from entry 7 and 8-15 from entry 9; BitArray reads each byte
                // low bit first, so bit 3 of entry 9 maps to table index 11 (FlexCAN1). Indexes
                // 16-19 (UARTs) exceed the 16 bits built here and are not read.
                byte[] valueData = new byte[2] { _firstInterfacesSetData, message.Data[0] };
                BitArray interfaceData = new BitArray(valueData);

                int id = 0;
                while (id < InterfaceTable.Length && id < interfaceData.Length)
                {
                    if (interfaceData[id] != true)
                    {
                        ++id;
                        continue;
                    }

                    _selectedInterfaces.Add(InterfaceTable[id]);
                    ++id;
                }

                // Example: entry 7 = 0x04 and entry 9 = 0x00 set only bit 2, giving [CAN] and the
                // result CAN. If entry 5 had also added DynamicControl, the list would hold two
                // items and the result would be BackDoor.
                FeatureControlsInterfaceSelection.Interfaces responseSet = HandleInterfacesSelected(_selectedInterfaces);
                AddSelectedInterfaceRow(responseSet);
                break;
            default:
                break;
        }
    }

    private static FeatureControlsInterfaceSelection.Interfaces HandleInterfacesSelected(List<FeatureControlsInterfaceSelection.Interfaces> enabledInterfaces)
    {
        // returns Backdoor if > 1 interface is enabled, Dashboard if < 1 interface is enabled, or the single enabled interface.
        if (enabledInterfaces.Count == 1) { return enabledInterfaces[0]; }

        // if <= 0:
        else if (enabledInterfaces.Count < 1) { return FeatureControlsInterfaceSelection.Interfaces.Dashboard; }

        return FeatureControlsInterfaceSelection.Interfaces.BackDoor;
    }
}
