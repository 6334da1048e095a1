/*
 * Base for dwell-time features. It builds two one-column bool tables keyed by the Active and
 * Enabled names. It turns each read or write request into a queued action that later calls one of
 * four bank methods supplied by a subclass. Read requests empty their target table before
 * queueing, so the callback's rows reflect the newest read. Write requests leave the tables
 * untouched.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

internal abstract class DwellTimeFeatureBase : FeatureScript
{
    protected DwellTimeFeatureBase(ICommunicationManager commManager)
        :
        base(commManager)
    {
        // The Active table is held in tableValues and the Enabled table in tableActive; each gets
        // one bool column named after its table.
        DataTable tableValues = new DataTable(FeatureSet.DwellTime.Active);
        FeatureData.Add(FeatureSet.DwellTime.Active, tableValues);
        
        // Enabled data table.
        DataTable tableActive = new DataTable(FeatureSet.DwellTime.Enabled);
        FeatureData.Add(FeatureSet.DwellTime.Enabled, tableActive);

        tableValues.Columns.Add(FeatureSet.DwellTime.Active, typeof(bool));
        tableActive.Columns.Add(FeatureSet.DwellTime.Enabled, typeof(bool));
    }

    internal void RequestEnabledRead(NetworkNode node)
    {
        // The clear happens now, not when the action runs, so earlier rows are gone even while
        // this read is still queued.
        FeatureData[FeatureSet.DwellTime.Enabled].Clear();
        // The lambda captures node, so the queued read targets this node whenever the queue runs
        // it; its status is tracked under the Values key.
        QueueAction(() => ReadEnabledBank(node), FeatureSet.DwellTime.Values, ReadWriteStatus.ReadQueued, node);
    }
    
    internal void RequestEnabledWrite(byte[] data, NetworkNode node)
    {
        // The lambda captures the array reference, so changes made to data before the action runs
        // change what gets written.
        QueueAction(() => WriteEnabledBank(data, node), FeatureSet.DwellTime.Values, ReadWriteStatus.WriteQueued, node);
    }
    
    internal void RequestValuesRead(NetworkNode node)
    {
        FeatureData[FeatureSet.DwellTime.Active].Clear();
        QueueAction(() => ReadValuesBank(node), FeatureSet.DwellTime.Active, ReadWriteStatus.ReadQueued, node);
    }
    
    internal void RequestValuesWrite(byte[] data, NetworkNode node)
    {
        QueueAction(() => WriteValuesBank(data, node), FeatureSet.DwellTime.Active, ReadWriteStatus.WriteQueued, node);
    }
    

    protected abstract void ReadValuesBank(NetworkNode node);
    protected abstract void WriteValuesBank(byte[] data, NetworkNode node);
    protected abstract void ReadEnabledBank(NetworkNode node);
    protected abstract void WriteEnabledBank(byte[] data, NetworkNode node);


}
