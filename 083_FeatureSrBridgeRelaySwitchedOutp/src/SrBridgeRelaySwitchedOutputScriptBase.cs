/*
 * Base class for the feature's device scripts. It owns a one-column byte table registered under
 * RelayBehavior and turns read and write requests into queued actions, while subclasses perform
 * the memory access itself.
 */
using FeatureGenerics.Scripts;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal abstract class SrBridgeRelaySwitchedOutputScriptBase : FeatureScript
{

    protected SrBridgeRelaySwitchedOutputScriptBase(ICommunicationManager commManager) : base(commManager)
    {
        System.Data.DataTable relayBehavior = new DataTable(FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior);
        relayBehavior.Columns.Add(FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior, typeof(byte));

        FeatureData.Add(FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior, relayBehavior);
    }

    protected abstract void ReadRelayBehaviorProcessUnit(NetworkNode node);
    internal void QueueRead(NetworkNode node)
    {
        // The table is emptied first, so that after a read, Rows[0] holds this read's byte and not
        // an older one.
        FeatureData[FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior].Clear();
        QueueAction(() => ReadRelayBehaviorProcessUnit(node), FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior, ReadWriteStatus.Read, node);
    }

    protected abstract void WriteRelayBehavior(byte[] relayBehavior, NetworkNode node);
    internal void QueueWrite(byte[] relayBehavior, NetworkNode node)
    {
        // The byte array is captured by the lambda and used only when the queued action runs.
        QueueAction(() => WriteRelayBehavior(relayBehavior, node), FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior, ReadWriteStatus.Write, node);
    }
}
