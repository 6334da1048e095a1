/*
 * Writes emergency settings straight into the device's Emergency memory bank instead of sending
 * command entries. Each override unlocks the bank, writes a single byte at that setting's pointer,
 * then locks the bank again. Reading the settings back is inherited unchanged.
 */
using CommLayer;
using NetworkLayout;
using Utility;

internal class ControlBankSetter : DeviceStatusCommand
{
    internal ControlBankSetter(ICommunicationManager commManager) : base(commManager) {}

    protected override void ApplyEmergencyLevel(int emergencyLevel, NetworkNode node)
    {
        // The bank must be unlocked before the write and relocked afterwards, so each change is
        // bracketed by the same unlock, write, lock sequence.
        UnlockMemoryBank((ushort)DevMemoryBanksMapping.Emergency, node);

        var module = (ushort)DevMemoryBanksMapping.Emergency;
        var pointer = (byte)EmergencyParams.EmergencyLevelPointer;

        byte[] message = new byte[1];
        // In the default unchecked context this cast keeps only the low 8 bits of the level, so
        // 300 would be written as 44.
        message[0] = (byte)emergencyLevel;

        WriteMemoryBank(module, pointer, message, node);
        LockMemoryBank((ushort)DevMemoryBanksMapping.Emergency, node);
    }

    protected override void ApplyDimmingEnabled(bool dimmingEnabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort)DevMemoryBanksMapping.Emergency, node);

        var module = (ushort)DevMemoryBanksMapping.Emergency;
        var pointer = (byte)EmergencyParams.DimmingEnabled;

        byte[] message = new byte[1];
        message[0] = Utility.Conversion.ToByte(dimmingEnabled);

        WriteMemoryBank(module, pointer, message, node);
        LockMemoryBank((ushort)DevMemoryBanksMapping.Emergency, node);
    }

    protected override void ApplyFeatureEnabled(bool featureEnabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort)DevMemoryBanksMapping.Emergency, node);

        var module = (ushort)DevMemoryBanksMapping.Emergency;
        var pointer = (byte)EmergencyParams.EmergencyStatusPointer;

        byte[] message = new byte[1];
        message[0] = Utility.Conversion.ToByte(featureEnabled);

        WriteMemoryBank(module, pointer, message, node);
        LockMemoryBank((ushort)DevMemoryBanksMapping.Emergency, node);
    }
}
