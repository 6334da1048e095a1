using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

// Class below contains methods manipulating device memory.
// Comments before each method indicate memory addresses used by the method.

internal class SrBridgeRelaySwitchedOutputScript : SrBridgeRelaySwitchedOutputScriptBase
{
    /// <summary>
    /// Memory bank reported by UsedMemoryBanks; reads and writes touch only this bank.
    /// </summary>
    private const ushort FEATURE_MB = 0x9C00;
    private const byte ENABLED_ADDR = 0x04;
    public SrBridgeRelaySwitchedOutputScript(ICommunicationManager commManager) : base(commManager)
    {
    }
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { FEATURE_MB };
    }
    #region Methods used by QueueRead
    // below you can see methods used by "QueueRead"

    protected override void ReadRelayBehaviorProcessUnit(NetworkNode node)
    {
        // Reads one byte at ENABLED_ADDR; the handler stores only Data[0].
        ReadMemoryBank(FEATURE_MB, ENABLED_ADDR, 0x01, HandleReadRelayBehavior, node);
    }

    // first "read" method
    // Read 1 byte from the memory bank address: FEATURE_MB, address: ENABLED_ADDR
    private void HandleReadRelayBehavior(CommunicationMessage message)
    {
        FeatureData[FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior].Rows.Add(new object[] { message.Data[0] });
    }
    #endregion

    #region Methods used by QueueWrite
    // below you can see methods used by "QueueWrite"

    protected override void WriteRelayBehavior(byte[] relayBehavior, NetworkNode node)
    {
        // The bank is unlocked for the write and locked again afterwards; keep this order so the
        // bank is never left writable by this method.
        UnlockMemoryBank(FEATURE_MB, node);
        WriteMemoryBank(FEATURE_MB, ENABLED_ADDR, relayBehavior, node);
        LockMemoryBank(FEATURE_MB, node);
    }
    #endregion
}
