/*
 * Base for the scene scripts that keeps four single-column byte tables in FeatureData, one per
 * scene colour. It queues reads and writes through the base action queue, and subclasses supply
 * the actual bank access. RefreshScene empties the tables before it queues a read, so the subclass
 * fills them afresh. PushScene queues a write of bytes supplied by the caller.
 */
using CommLayer;
using CommLayerInterface;

using static Utility.FeatureSet;

using FeatureGenerics;
using FeatureGenerics.Scripts;

using NetworkLayout;

using System.Data;


// Abstract 2071 script class - to be used by different versions of 2071
internal abstract class SceneSettingsScript : FeatureScript
{
    /// <summary>
    /// Each table and its single column use the same key name, and subclasses use that name to
    /// index FeatureData when they add rows.
    /// </summary>
    protected SceneSettingsScript(ICommunicationManager commManager) : base(commManager)
    {
        DataTable redSceneTable = new DataTable(Lcu2071.RedSceneSettings);
        redSceneTable.Columns.Add(Lcu2071.RedSceneSettings, typeof(byte));
        base.FeatureData.Add(Lcu2071.RedSceneSettings, redSceneTable);

        DataTable purpleSceneTable = new DataTable(Lcu2071.PurpleSceneSettings);
        purpleSceneTable.Columns.Add(Lcu2071.PurpleSceneSettings, typeof(byte));
        base.FeatureData.Add(Lcu2071.PurpleSceneSettings, purpleSceneTable);

        DataTable greenSceneTable = new DataTable(Lcu2071.GreenSceneSettings);
        greenSceneTable.Columns.Add(Lcu2071.GreenSceneSettings, typeof(byte));
        base.FeatureData.Add(Lcu2071.GreenSceneSettings, greenSceneTable);

        DataTable yellowSceneTable = new DataTable(Lcu2071.YellowSceneSettings);
        yellowSceneTable.Columns.Add(Lcu2071.YellowSceneSettings, typeof(byte));
        base.FeatureData.Add(Lcu2071.YellowSceneSettings, yellowSceneTable);
    }

    internal void RefreshScene(NetworkNode node)
    {
        // ReadSettings only appends rows, so clearing first keeps values from earlier reads from
        // piling up. The tables stay empty until the queued read runs.
        base.FeatureData[Lcu2071.RedSceneSettings].Clear();
        base.FeatureData[Lcu2071.GreenSceneSettings].Clear();
        base.FeatureData[Lcu2071.PurpleSceneSettings].Clear();
        base.FeatureData[Lcu2071.YellowSceneSettings].Clear();

        base.QueueAction(() => ReadSettings(node), Lcu2071.SceneValues, ReadWriteStatus.ReadPermission, node);
    }

    internal void PushScene(byte[] data, NetworkNode node)
    {
        base.QueueAction(() => WriteSettings(data, node), Lcu2071.SceneValues, ReadWriteStatus.WritePermission, node);
    }

    protected abstract void ReadSettings(NetworkNode node);
    protected abstract void WriteSettings(byte[] data, NetworkNode node);
}
