/*
 * Base for OsGlb scripts: the constructor registers two empty one-column tables in FeatureData,
 * keyed and named like the data handler's items. The two Queue methods wrap the subclass's
 * ReadNodeCore or WriteNodeCore in a queued action tagged with Values, a read or write status and
 * the target node.
 */
using Utility;
using FeatureGenerics.DataHandler;
using CommLayer;
using FeatureGenerics.Scripts;
using NetworkLayout;
using CommLayerInterface;

internal abstract class OsGlbScriptBase : FeatureScript {
    protected OsGlbScriptBase(ICommunicationManager commManager) : base(commManager) {

        var dt = new System.Data.DataTable(FeatureSet.OsGlb.OccupancySharingEnabled);
        dt.Columns.Add(FeatureSet.OsGlb.OccupancySharingEnabled, typeof(bool));
        base.FeatureData.Add(FeatureSet.OsGlb.OccupancySharingEnabled, dt);
        dt = new System.Data.DataTable(FeatureSet.OsGlb.GroupLightBehavior);
        dt.Columns.Add(FeatureSet.OsGlb.GroupLightBehavior, typeof(byte));
        base.FeatureData.Add(FeatureSet.OsGlb.GroupLightBehavior, dt);
    }

    internal void QueueReadNode(NetworkNode node) {
        // A read clears both tables before queuing so no rows from an earlier read remain; a
        // queued write leaves them as they are.
        base.FeatureData[FeatureSet.OsGlb.OccupancySharingEnabled].Clear();
        base.FeatureData[FeatureSet.OsGlb.GroupLightBehavior].Clear();
        base.QueueAction(() => {
            this.ReadNodeCore(node);
        }, FeatureSet.OsGlb.Values, ReadWriteStatus.Read, node);
    }

    internal void QueueWriteNode(byte[] data, NetworkNode node) {
        base.QueueAction(() => {
            this.WriteNodeCore(data, node);
        }, FeatureSet.OsGlb.Values, ReadWriteStatus.Write, node);
    }

    protected abstract void ReadNodeCore(NetworkNode node);
    protected abstract void WriteNodeCore(byte[] data, NetworkNode node);
}
