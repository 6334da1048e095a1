/*
 * Writes each emergency setting as one byte directly into the Emergency memory bank, wrapping the
 * write in an unlock and a lock of that bank. Reads and result rows come from the inherited class.
 */
using System;
using CommLayer;
using NetworkLayout;
using Utility;

internal class ControlBankWriter : DeviceStatusCommand
{
    internal ControlBankWriter(ICommunicationManager commManager) : base(commManager)
    {}

    protected override void ApplyEmergencyLevel(int emergencyLevel, NetworkNode node)
    {
        byte[] message = new byte[1];
        // Convert.ToByte throws OverflowException for levels outside 0–255, such as 256 or -1.
        // Because the byte is built before unlocking, that failure leaves the bank untouched.
        message[0] = Convert.ToByte(emergencyLevel);

        UnlockMemoryBank((ushort)DevMemoryBanksMapping.Emergency, node);
        WriteMemoryBank((ushort)DevMemoryBanksMapping.Emergency, (byte)EmergencyParams.EmergencyLevelPointer, message, node);
        LockMemoryBank((ushort)DevMemoryBanksMapping.Emergency, node);
    }

    protected override void ApplyDimmingEnabled(bool dimmingEnabled, NetworkNode node)
    {
        byte[] message = new byte[1];
        // Convert.ToByte maps true to 1 and false to 0, and 1 is the value the inherited status
        // callbacks treat as enabled.
        message[0] = Convert.ToByte(dimmingEnabled);

        UnlockMemoryBank((ushort)DevMemoryBanksMapping.Emergency, node);
        WriteMemoryBank((ushort)DevMemoryBanksMapping.Emergency, (byte)EmergencyParams.DimmingEnabled, message, node);
        LockMemoryBank((ushort)DevMemoryBanksMapping.Emergency, node);
    }

    protected override void ApplyFeatureEnabled(bool featureEnabled, NetworkNode node)
    {
        byte[] message = new byte[1];
        message[0] = Convert.ToByte(featureEnabled);

        UnlockMemoryBank((ushort)DevMemoryBanksMapping.Emergency, node);
        WriteMemoryBank((ushort)DevMemoryBanksMapping.Emergency, (byte)EmergencyParams.EmergencyStatusPointer, message, node);
        LockMemoryBank((ushort)DevMemoryBanksMapping.Emergency, node);
    }
}
