/*
 * Base for ComBox read-only scripts. It registers one string table under the DeviceInfo key, with
 * five columns in a fixed order. QueueDeviceInfoRead empties that table and queues a host read
 * that runs the subclass's ReadDeviceInfo. Subclasses then append results with AddDeviceInfoRow.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

internal abstract class ComBoxReadOnlyScriptBase : FeatureScript
{
    protected abstract void ReadDeviceInfo(NetworkNode node);

    protected ComBoxReadOnlyScriptBase(ICommunicationManager commManager) : base(commManager)
    {
        var dataTable = new DataTable(FeatureSet.ComBoxReadOnly.FeatureId);
        // Rows.Add fills columns by position, so this column order must match the parameter order
        // of AddDeviceInfoRow.
        dataTable.Columns.Add(FeatureSet.ComBoxReadOnly.CtcId, typeof(string));
        dataTable.Columns.Add(FeatureSet.ComBoxReadOnly.CommercialDesignation10Nc, typeof(string));
        dataTable.Columns.Add(FeatureSet.ComBoxReadOnly.CommercialDesignationLlc, typeof(string));
        dataTable.Columns.Add(FeatureSet.ComBoxReadOnly.SwVersion, typeof(string));
        dataTable.Columns.Add(FeatureSet.ComBoxReadOnly.ModemHwSwVersion, typeof(string));
        base.FeatureData.Add(FeatureSet.ComBoxReadOnly.DeviceInfo, dataTable);
    }

    internal void QueueDeviceInfoRead(NetworkNode node)
    {
        void InvokeReadDeviceInfo()
        {
            ReadDeviceInfo(node);
        }

        var featureData = base.FeatureData;
        var featureSetName = FeatureSet.ComBoxReadOnly.DeviceInfo;
        // The table is emptied now, when the read is queued, not later when the queued action
        // runs.
        featureData[featureSetName].Clear();
        QueueAction(InvokeReadDeviceInfo, FeatureSet.ComBoxReadOnly.DeviceInfo, ReadWriteStatus.HostRead, node);
    }

    protected void AddDeviceInfoRow(string ctcId, string commercialDesignation10Nc, string commercialDesignationLlc, string swVersion, string modemHwSwVersion)
    {
        var rows = base.FeatureData[FeatureSet.ComBoxReadOnly.DeviceInfo].Rows;
        rows.Add(ctcId, commercialDesignation10Nc, commercialDesignationLlc, swVersion, modemHwSwVersion);
    }
}
