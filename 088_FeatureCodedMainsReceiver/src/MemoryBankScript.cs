using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Defines the Coded Mains Receiver script that accesses the communication devices in the system
/// </summary>
internal class MemoryBankScript : CodedMainsReceiverScript
{
    #region Constants

    const ushort FEATURE_MB = 0x9F00;

    //control output
    const byte CONTROL_OUTPUT = 0x04;

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="MemoryBankScript"/> class.
    /// </summary>
    /// <param name="commManager">The active communication manager.</param>
    public MemoryBankScript(ICommunicationManager commManager) : base(commManager)
    {
    }


    #region Script-Specific Code

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { FEATURE_MB };
    }

    protected override void OnReadNode(NetworkNode node)
    {
        // Reads one byte at the control output offset; ReceiveCompleted stores it.
        ReadMemoryBank(FEATURE_MB, CONTROL_OUTPUT, 1, ReceiveCompleted, node);
    }

    protected override void OnWriteNode(byte data, NetworkNode node)
    {
        // The bank is unlocked before the write and locked again after it.
        UnlockMemoryBank(FEATURE_MB, node);

        WriteMemoryBank(FEATURE_MB, CONTROL_OUTPUT, new[] { data }, node);

        LockMemoryBank(FEATURE_MB, node);
    }

    private void ReceiveCompleted(CommunicationMessage message)
    {
        // Adds one row per reply, into a table that ReadNode cleared when the read was queued.
        FeatureData[FeatureSet.CodedMainsReceiver.ControlOutput].Rows.Add(message.Data[0]);
    }

    #endregion
}
