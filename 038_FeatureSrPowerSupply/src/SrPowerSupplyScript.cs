/// <summary>
/// Base for scripts that read or write a power-supply feature's enabled state on network nodes
/// through the inherited action queue. The constructor registers a one-column boolean table under
/// the Enabled key. Subclasses supply node processing, message handling and writing, and add
/// results through AppendDataRow.
/// </summary>
internal abstract class SrPowerSupplyScript : global::FeatureGenerics.Scripts.FeatureScript
{
    protected SrPowerSupplyScript(global::CommLayer.ICommunicationManager commManager): base(commManager)
    {
        var featureDataTable = new global::System.Data.DataTable(global::Utility.FeatureSet.SrPowerSupply.Enabled);
        featureDataTable.Columns.Add(global::Utility.FeatureSet.SrPowerSupply.Enabled, typeof(bool));
        this.FeatureData.Add(global::Utility.FeatureSet.SrPowerSupply.Enabled, featureDataTable);
    }

    protected abstract void ProcessNode(global::NetworkLayout.NetworkNode node);

    internal void QueueNodeRead(global::NetworkLayout.NetworkNode node)
    {
        base.QueueAction(() => this.ProcessNode(node), global::Utility.FeatureSet.SrPowerSupply.Enabled, (global::CommLayerInterface.ReadWriteStatus)ConstantTable.lw(1), node);
        // The table is emptied as soon as the read is queued, dropping rows left by earlier
        // operations.
        this.FeatureData[global::Utility.FeatureSet.SrPowerSupply.Enabled].Clear();
    }

    protected abstract void HandleMessage(global::CommLayerInterface.CommunicationMessage message);

    protected abstract void ApplyEnabledNode(bool enabled, global::NetworkLayout.NetworkNode node);

    internal void QueueNodeWrite(bool enabled, global::NetworkLayout.NetworkNode node)
    {
        base.QueueAction(() => this.ApplyEnabledNode(enabled, node), global::Utility.FeatureSet.SrPowerSupply.Enabled, (global::CommLayerInterface.ReadWriteStatus)ConstantTable.lw(3), node);
        this.FeatureData[global::Utility.FeatureSet.SrPowerSupply.Enabled].Clear();
    }

    protected void AppendDataRow(bool enabled)
    {
        // Rows go into the table created by the constructor, with one value to match its single
        // bool column.
        this.FeatureData[global::Utility.FeatureSet.SrPowerSupply.Enabled].Rows.Add(new object[] { enabled });
    }
}
