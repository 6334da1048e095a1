using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

internal class MemoryBankClient : LptFeatureScript
{
    /// <summary>
    /// Initializes a new instance of the <see cref="MemoryBankClient" /> class.
    /// </summary>
    /// <param name="commManager">The communication manager.</param>
    public MemoryBankClient(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Indicates to the test executor which memory banks will be overwriten.
    /// </summary>
    /// <returns>The list of memory bank IDs.</returns>
    public override List<ushort> UsedMemoryBanks() => new List<ushort>{(ushort)ConstantTable.ll(4)};

    /// <summary>
    /// Retrieves test time from the node.
    /// </summary>
    /// <param name="node">The node.</param>
    protected override void ProcessNode(NetworkNode node)
            => ReadMemoryBank((ushort)ConstantTable.ll(4), (byte)ConstantTable.ll(3), (byte)ConstantTable.ll(5), HandleMessage, node);

    /// <summary>
    /// Writes the execution state and the test identifier to the node's memory bank.
    /// </summary>
    /// <param name="executionState">State of the execution.</param>
    /// <param name="testId">The test identifier.</param>
    /// <param name="node">The node.</param>
    protected override void ProcessNodeTest(byte executionState, byte testId, NetworkNode node)
    {
        // The bank stays locked except around this write, so the write must come after the unlock
        // and before the lock, all for the same bank id that UsedMemoryBanks reports.
        UnlockMemoryBank((ushort)ConstantTable.ll(4), node);
        // The buffer length ll(1) must exceed both indices written below.
        byte[] data = new byte[ConstantTable.ll(1)];
        data[ConstantTable.ll(0)] = executionState;
        data[ConstantTable.ll(2)] = testId;
        // Uses the same bank and ll(3) argument as the read in ProcessNode.
        WriteMemoryBank((ushort)ConstantTable.ll(4), (byte)ConstantTable.ll(3), data, node);
        LockMemoryBank((ushort)ConstantTable.ll(4), node);
    }

    /// <summary>
    /// Saves the message data as a row of the LPT values table.
    /// </summary>
    /// <param name="message">The message.</param>
    protected override void HandleMessage(CommunicationMessage message)
    {
        // The row has ll(5) cells but only three are set here; the rest stay null.
        object[] row = new object[ConstantTable.ll(5)];
        // message.Data must be long enough for every index read here, or indexing throws before
        // any row is added.
        row[ConstantTable.ll(0)] = message.Data[ConstantTable.ll(0)];
        row[ConstantTable.ll(2)] = message.Data[ConstantTable.ll(2)];
        row[ConstantTable.ll(1)] = message.Data[ConstantTable.ll(1)];
        FeatureData[FeatureSet.Lpt.Values].Rows.Add(row);
    }
}
