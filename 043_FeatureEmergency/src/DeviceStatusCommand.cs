/*
 * Reads and changes the emergency feature settings of a network node through its Emergency memory
 * bank. Reads fetch one byte at each setting's pointer and pass it to a callback that adds a
 * result row. Changes are written as command packets at the bank's command pointer rather than as
 * direct writes, so no unlock or lock is done here. Subclasses can override the Apply methods to
 * write the bank directly while keeping these reads.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class DeviceStatusCommand : EmergencyFeatureScript
{
    internal DeviceStatusCommand(ICommunicationManager commManager) : base(commManager)
    {}

    /// <summary>
    /// Only the Emergency bank is listed because every read and write in this class targets that
    /// one bank.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort)DevMemoryBanksMapping.Emergency
        };
    }

    protected override void ResetNodeState(NetworkNode node)
    {
        ReadMemoryBank((ushort)DevMemoryBanksMapping.Emergency, (byte)EmergencyParams.EmergencyLevelPointer, 1, OnEmergencyLevel, node);
    }

    protected override void EnableNodeState(NetworkNode node)
    {
        ReadMemoryBank((ushort)DevMemoryBanksMapping.Emergency, (byte)EmergencyParams.EmergencyStatusPointer, 1, OnEmergencyFeatureStatus, node);
    }

    protected override void ResetDimmingState(NetworkNode node)
    {
        ReadMemoryBank((ushort)DevMemoryBanksMapping.Emergency, (byte)EmergencyParams.DimmingEnabled, 1, OnEmergencyDimmingStatus, node);
    }

    protected override void ApplyEmergencyLevel(int emergencyLevel, NetworkNode node)
    {
        byte[] packet = new byte[2]
        {
            0, 0
        };

        // Level packet layout: byte 0 holds the new level and byte 1 the pointer of the level
        // setting. Convert.ToByte throws for levels outside 0–255.
        packet[1] = (byte)EmergencyParams.EmergencyLevelPointer;
        packet[0] = Convert.ToByte(emergencyLevel);

        WriteCommandEntry(
            (ushort)DevMemoryBanksMapping.Emergency,
            (byte)EmergencyParams.CommandPointer,
            packet,
            node,
            true
        );
    }

    protected override void ApplyDimmingEnabled(bool dimmingEnabled, NetworkNode node)
    {
        byte[] packet = new byte[1]
        {
            0
        };

        // Dimming and feature changes send a single message id byte rather than a value and a
        // pointer.
        packet[0] = (byte) (dimmingEnabled ? EmergencyMessageId.EnableDimming : EmergencyMessageId.DisableDimming);

        WriteCommandEntry(
            (ushort)DevMemoryBanksMapping.Emergency,
            (byte)EmergencyParams.CommandPointer,
            packet,
            node,
            true
        );
    }

    protected override void ApplyFeatureEnabled(bool featureEnabled, NetworkNode node)
    {
        byte[] packet = new byte[1]
        {
            0
        };

        packet[0] = (byte) (featureEnabled ? EmergencyMessageId.EnableFeature : EmergencyMessageId.DisableFeature);

        WriteCommandEntry(
            (ushort)DevMemoryBanksMapping.Emergency,
            (byte)EmergencyParams.CommandPointer,
            packet,
            node,
            true
        );
    }

    private void OnEmergencyLevel(CommunicationMessage message)
    {
        var emergencyLevel = message.Data[0];
        AddEmergencyLevelRow(emergencyLevel);
    }

    private void OnEmergencyDimmingStatus(CommunicationMessage message)
    {
        var level = message.Data[0];
        // Only a stored byte of exactly 1 counts as enabled, so 0, 2 or any other value gives
        // false.
        AddDimmingEnabledRow(level == 1);
    }

    private void OnEmergencyFeatureStatus(CommunicationMessage message)
    {
        var level = message.Data[0];
        AddEmergencyEnabledRow(level == 1);
    }
}
