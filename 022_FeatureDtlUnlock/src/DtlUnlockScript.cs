using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

/// <summary>
/// Reads the unlock command and lock status from one memory bank and writes only the unlock command
/// back.
/// </summary>
internal class DtlUnlockScript : DtlUnlockScriptBase
{
    private const ushort FEATURE_MB = 0x8700; // 34560

    private const byte UNLOCK_COMMAND_ADDRESS = 0x04;
    private const byte LOCK_STATUS_ADDRESS = 0x05;

    internal DtlUnlockScript(ICommunicationManager manager) : base(manager)
    {
    }

    /// <summary>
    /// Event that notifies the UI the unlock status has been read.
    /// The status is indicated by the boolean.
    /// </summary>
    internal event EventHandler<bool> UnlockStatusChange;

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            FEATURE_MB
        };
    }

    protected override void OnReadNode(NetworkNode node)
    {
        // Reads two bytes from the unlock command address: the first is the unlock command, the
        // second carries the lock status in its lowest bit.
        ReadMemoryBank(FEATURE_MB, UNLOCK_COMMAND_ADDRESS, 2, OnUnlockCommandRead, node);
    }

    /// <summary>
    /// Write the unlock command to the device.
    /// The memory bank is unlocked, written and locked again.
    /// </summary>
    /// <param name="values">The values read from the GUI</param>
    /// <param name="node">The node to write the values to</param>
    /// <returns></returns>
    protected override void OnWriteNode(Dictionary<string, byte> values, NetworkNode node)
    {
        // The write sits between unlock and lock so the bank is never left open after a
        // single-byte write.
        UnlockMemoryBank(FEATURE_MB, node);

        // Only one byte is written, so the lock status next to the unlock command stays untouched.
        WriteMemoryBank(FEATURE_MB, UNLOCK_COMMAND_ADDRESS, new[] { values[FeatureSet.DtlUnlock.UnlockCommand] }, node);

        LockMemoryBank(FEATURE_MB, node);
    }

    /// <summary>
    /// On unlock command read
    /// </summary>
    /// <param name="message">The message returned</param>
    private void OnUnlockCommandRead(CommunicationMessage message)
    {
        switch (message.Result)
        {
            case Result.Ok:
            {
                FeatureData[FeatureSet.DtlUnlock.UnlockCommand].Rows.Add(message.Data[0]);
                // Only bit 0 is kept, so a status byte of 0x03 is stored as 1.
                FeatureData[FeatureSet.DtlUnlock.LockStatus].Rows.Add(message.Data[1] & 1);

                // Copied to a local so a handler removed on another thread cannot null the event
                // between the check and the call.
                EventHandler<bool> unlockStatusChanged = UnlockStatusChange;
                if (unlockStatusChanged is null)
                {
                    return;
                }

                unlockStatusChanged.Invoke(this, true);

                return;
            }
            default:
                // On any failed read both rows still get a zero, so every read adds exactly one
                // row per value.
                FeatureData[FeatureSet.DtlUnlock.UnlockCommand].Rows.Add(0);
                FeatureData[FeatureSet.DtlUnlock.LockStatus].Rows.Add(0);
                return;
        }
    }
}
