using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureControlsInterfaceSelection;
using NetworkLayout;
using Utility;

/// <summary>
/// ControlsInterfaceSelection Reprogramming Script
/// </summary>
internal class ControlsInterfaceSelectionFeature2 : InterfaceFeatureBase
{
    private const ushort CONTROLS_CAPABILITIES_MB = 0x6401;
    private const byte ENABLED_CONTROL_FEATURES = 0x05;
    private const byte ENABLED_INTERFACES_1 = 0x07;
    private const ushort CONTROLS_CMD_ENTRY_MB = 0x6402;
    private const byte SET_CONTROL_FEATURE_CMD = 0x01;
    private const byte SET_INTERFACE_CMD = 0x02;
    private const byte DYNADIMMER_FEATURE_ID = 0x03;
    /// <summary>
    /// Index i in this array matches bit i of the enabled-interfaces byte and the interface ID
    /// written in command entries.
    /// </summary>
    private readonly Interfaces[] _interfaces;
    
    /// <summary>
    /// Filled across two read callbacks, so it is recreated at the start of each read.
    /// </summary>
    private List<Interfaces> _selectedInterfaces;

    /// <summary>
    /// The enabled-interfaces byte is entry 7 of the controls capabilities bank, as for
    /// ControlsInterfaceSelectionFeature, whose table gives the interfaces of its eight bits.
    /// </summary>
    internal ControlsInterfaceSelectionFeature2(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        _interfaces = new[] { Interfaces.BackDoor, Interfaces.GUI, Interfaces.CAN, Interfaces.DigitalInputOutput,
            Interfaces.LIN, Interfaces.J1939, Interfaces.ISO, Interfaces.DigitalInput };
    }

    //-------------------------------------------------------------------------------------------

    #region ReprogrammingComponent Methods

    /// <summary>
    /// Returns the memory banks used by the feature associated with this script. Used to detect
    /// if the feature is present in the DUT.
    /// </summary>
    /// <returns>
    /// <see cref="List{T}"/> containing the memory bank IDs associated with the feature of this script.
    /// </returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // Empty list, so presence detection through memory banks finds nothing for this feature.
        var ret = new List<ushort>();
        return ret;
    }

    /// <summary>
    /// Starts reading the DUT
    /// </summary>
    /// <param name="node">
    /// The <see cref="NetworkNode"/> whose selected interface
    /// information should be retrieved
    /// </param>
    internal void RefreshSelectedInterfaces(NetworkNode node)
    {
        //We are making a direct change to the FeatureData, so it is up to us to make sure it is cleared first.
        FeatureData[Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface].Clear();

        QueueAction(()=>ReadSelectedInterfaces(node), Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Starts writing to the DUT
    /// </summary>
    /// <remarks>
    /// <para>
    /// Given an enabled interface to turn on, this will change the state of all the interfaces
    /// </para>
    /// </remarks>
    /// <param name="selectedInterface">
    /// The selectedInterface that the enabled interface will be set to
    /// </param>
    /// <param name="availableInterfaces">
    /// The <see cref="Interfaces"/> Available
    /// </param>
    /// <param name="node">
    /// The <see cref="NetworkNode"/> that will be set
    /// </param>
    internal void SetSelectedInterface(Interfaces selectedInterface, List<Interfaces> availableInterfaces, NetworkNode node)
    {
        // An empty list would leave nothing to write, so it is rejected before anything is queued.
        if (availableInterfaces.Count == 0)
        {
            throw new ArgumentException(Strings.te);
        }
        // The selection must be one of the available entries, so ALL is accepted only when the
        // caller lists it.
        if (!availableInterfaces.Contains(selectedInterface))
        {
            throw new ArgumentException(Strings.td);
        }

        //We are making a direct change to the FeatureData, so it is up to us to make sure it is cleared first.
        FeatureData[Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface].Clear();

        QueueAction(()=>BuildInterfaceActions(selectedInterface, availableInterfaces, node), Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface,ReadWriteStatus.Write,node);

    }

    /// <summary>
    /// Reads the enabled control features and the enabled interfaces from the device
    /// </summary>
    /// <param name="node">
    /// The <see cref="NetworkNode"/> that will be read
    /// </param>
    protected virtual void ReadSelectedInterfaces(NetworkNode node)
    {
        _selectedInterfaces = new List<Interfaces>();
        // The control features byte is read first, so a DynaDimmer entry is in the list before the
        // interfaces callback counts it.
        ReadMemoryBank(CONTROLS_CAPABILITIES_MB, ENABLED_CONTROL_FEATURES, 1, GetEnabledInterfaces, node);
        // This second read's callback is the one that turns the collected list into the single
        // reported selection.
        ReadMemoryBank(CONTROLS_CAPABILITIES_MB, ENABLED_INTERFACES_1, 1, GetEnabledInterfaces, node);
    }

    /// <summary>
    /// Queues the command entry writes for the selected interface to the existing sub queue
    /// </summary>
    /// <param name="selectedInterface">
    /// The <see cref="Interfaces"/> Enabled
    /// </param>
    /// <param name="availableInterfaces">
    /// The <see cref="Interfaces"/> Available
    /// </param>
    /// <param name="node">
    /// The <see cref="NetworkNode"/> that will be set
    /// </param>
    protected virtual void BuildInterfaceActions(Interfaces selectedInterface, List<Interfaces> availableInterfaces, NetworkNode node)
    {
        var actions = new List<Action>();
        actions.AddRange(CreateInterfaceActions(selectedInterface, availableInterfaces, node));
        // Appends to the sub queue already opened by SetSelectedInterface instead of starting a
        // new one.
        QueueActionsToExistingSubQueue(actions, Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface, ReadWriteStatus.Write, node);
    }

    #endregion ReprogrammingComponent Methods

    //-------------------------------------------------------------------------------------------

    #region Private Methods

    /// <summary>
    /// A callback from within CommLayer for capturing the reported status of the Selected Interface
    /// </summary>
    /// <param name="message">
    /// The <see cref="CommunicationMessage"/> containing success, failure, timeout, etc.
    /// </param>
    private void GetEnabledInterfaces(CommunicationMessage message)
    {
        // Both reads share this callback, so the register address tells which byte arrived.
        if (message.Addr == ENABLED_CONTROL_FEATURES)
        {
            var enabledCFs = new BitArray(message.Data);
            // BitArray numbers bits from the least significant bit of the first byte, so index 3
            // is mask 0x08.
            if (enabledCFs[3])
            {
                _selectedInterfaces.Add(Interfaces.DynaDimmerEnabled);
            }
        }
        else if (message.Addr == ENABLED_INTERFACES_1)
        {
            //Only the first byte holds the interface bits
            var dataBits = new BitArray(new byte[] { message.Data[0] });
            // Only bits below _interfaces.Length are checked; higher bits in the byte are ignored.
            for (var i = 0; i < _interfaces.Length; i++)
            {
                if (dataBits[i])
                {
                    _selectedInterfaces.Add(_interfaces[i]);
                }
            }
            // The result counts DynaDimmer together with the interface bits, so DynaDimmer plus
            // one interface reports ALL.
            var toWrite = (GetSelectedChoice(_selectedInterfaces));
            AddSelectedInterfaceRow(toWrite); 
        }
    }

    /// <summary>
    /// Creates the actions that write the command entries for the selected interface
    /// </summary>
    /// <remarks>
    /// <para>
    /// Because there could be several interfaces to turn off, this will create an action for 
    /// each available interface
    /// </para>
    /// </remarks>
    /// <param name="selectedInterface">
    /// The <see cref="Interfaces"/> Enabled
    /// </param>
    /// <param name="availableInterfaces">
    /// The <see cref="Interfaces"/> Available
    /// </param>
    /// <param name="node">
    /// The <see cref="NetworkNode"/>
    /// </param>
    private IEnumerable<Action> CreateInterfaceActions(Interfaces selectedInterface, List<Interfaces> availableInterfaces, NetworkNode node)
    {
        byte interfaceId;
        var ret = new List<Action>();
        // Toggle Dynadimmer if it is available
        if (availableInterfaces.Contains(Interfaces.DynaDimmerEnabled))
        {
            // ALL enables DynaDimmer as well; any other choice disables it.
            var enabled = selectedInterface == Interfaces.DynaDimmerEnabled || selectedInterface == Interfaces.ALL;
            ret.Add(() => WriteControlFeatureEntry(DYNADIMMER_FEATURE_ID, enabled, node));
        }

        // Set each available interface
        for (interfaceId=0; interfaceId < _interfaces.Length; interfaceId++)
        {
            if (availableInterfaces.Contains(_interfaces[interfaceId]))
            {
                // Copied so each lambda keeps its own ID instead of the loop variable's final
                // value.
                var tmpInterfaceId = interfaceId;
                var enabled = selectedInterface == _interfaces[interfaceId] || selectedInterface == Interfaces.ALL;
                // Every available interface gets an entry, so the ones not chosen are explicitly
                // disabled; for example, with three available and one chosen, one enable and two
                // disables are written.
                ret.Add(() => WriteInterfaceEntry(tmpInterfaceId, enabled, node));
            }
        }
        // The actions only capture their values here; nothing is written until the queue runs
        // them.
        return ret;
    }
    
    /// <summary>
    /// Writes a Command Entry to the device one at a time
    /// </summary>
    /// <param name="featureId">
    /// The Command Entry ID to change the Enabled/Disabled value of
    /// </param>
    /// <param name="enabled">
    /// True means to set the value to Enabled
    /// </param>
    /// <param name="node">
    /// The <see cref="NetworkNode"/> that will be changed
    /// </param>
    private void WriteControlFeatureEntry(byte featureId, bool enabled, NetworkNode node)
    {
        var payload = new byte[]{SET_CONTROL_FEATURE_CMD, featureId};
        // The command code put in the first byte is overwritten, so the payload is [enabled flag,
        // feature ID].
        payload[0] = (byte)(enabled ? 1 : 0);
        WriteCommandEntry(CONTROLS_CMD_ENTRY_MB, SET_CONTROL_FEATURE_CMD, payload, node, true);
    }

    /// <summary>
    /// Writes a Command Entry to the device one at a time
    /// </summary>
    /// <param name="interfaceId">
    /// The Interface ID to change the Enabled/Disabled value of
    /// </param>
    /// <param name="enabled">
    /// True means to set the value to Enabled
    /// </param>
    /// <param name="node">
    /// The <see cref="NetworkNode"/> that will be changed
    /// </param>
    private void WriteInterfaceEntry(byte interfaceId, bool enabled, NetworkNode node)
    {
        var payload = new byte[] { SET_INTERFACE_CMD, interfaceId };
        payload[0] = (byte)(enabled ? 1 : 0);
        // The command code goes in the entry argument while the payload carries [enabled flag,
        // interface ID].
        WriteCommandEntry(CONTROLS_CMD_ENTRY_MB, SET_INTERFACE_CMD, payload, node, true);
    }

    /// <summary>
    /// Chooses the selection to report based on the list of enabled interfaces
    /// </summary>
    /// <param name="enabledInterfaces">
    /// <see cref="List{T}"/> of <see cref="Interfaces"/> enabled on the device
    /// </param>
    /// <returns>
    /// This method determines which <see cref="Interfaces"/> to set
    /// </returns>
    private Interfaces GetSelectedChoice(List<Interfaces> enabledInterfaces)
    {
        var numEnabledInterfaces = enabledInterfaces.Count;

        switch (numEnabledInterfaces)
        {
            case 0:
                // No enabled bits at all are reported as Others.
                return Interfaces.Others;

            case 1:
                return enabledInterfaces[0];

            default:
                // Two or more enabled entries are reported as ALL, without saying which ones.
                return Interfaces.ALL;
        }
    }

    #endregion Private Methods
}
